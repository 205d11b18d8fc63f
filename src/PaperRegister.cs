/*
 * Stores 1 on Pick and 2 on PutDown under this object's name.
 */
using UnityEngine;

public class PaperRegister: MonoBehaviour
{
	void Pick ()
	{
		Variables.values[name] = 1;
	}
	
	void PutDown ()
	{
		Variables.values[name] = 2;
	}
}
