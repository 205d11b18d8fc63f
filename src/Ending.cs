/*
 * Watches the End variable: at 1 it moves this object to y -0.15, switches its audio to the ending
 * clip and draws splash over the screen; at 0 it moves back to y 0.5.
 */
using UnityEngine;

public class Ending: MonoBehaviour
{
	public AudioClip ending;
	public Texture2D splash;

	bool hasEnded = false;

	void Update ()
	{
		if (!hasEnded && Variables.values["End"] == 1)
		{
			hasEnded = true;
			transform.localPosition = new Vector3(0, -0.15f, 0.2f);
			if (ending != null)
			{
				audio.Stop();
				audio.clip = ending;
				audio.Play();
			}
		}
		else if (hasEnded && Variables.values["End"] == 0)
		{
			hasEnded = false;
			transform.localPosition = new Vector3(0, 0.5f, 0.2f);
		}
	}

	void OnGUI ()
	{
		if (hasEnded)
		{
			GUI.depth = 15;
			// The splash keeps a 16:9 shape at full screen height and is centred; at 1280x1024 it
			// is 1820 wide and starts at x -270.
			GUI.DrawTexture(new Rect(-(Screen.height * 16 / 9 - Screen.width) / 2f, 0, Screen.height * 16 / 9, Screen.height), splash);
		}
	}
}
