/*
 * Publishes this object's transform as the point that raised papers move toward.
 */
using UnityEngine;

public class PaperViewpoint: MonoBehaviour
{
	public static Transform mainTransform;

	void OnEnable ()
	{
		mainTransform = transform;
	}

	void OnDisable ()
	{
		mainTransform = null;
	}
}
