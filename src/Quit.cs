/*
 * Exits the application when Escape is pressed.
 */
using UnityEngine;

public class Quit: MonoBehaviour
{
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
}
