/*
 * Lets papers lie on a table, be dragged across the horizontal plane at y 0, and be raised to
 * PaperViewpoint by a short click. The static all list is the stacking order and sets each paper's
 * height. isDragEnabled is shared by all papers: while one is raised, no paper can be dragged, and
 * the next short click lowers it, provided PapersBlocked is 0. Update eases position and the raise
 * phase toward their targets every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Draggable: MonoBehaviour
{
	const float tableHeight = 0.001f;
	const float layerHeight = 0.0001f;
	const float timeToDrag = 0.25f;

	public AudioClip pickSound;
	public AudioClip putDownSound;
	public float angle;

	/// <summary>
	/// A paper's index gives its height, tableHeight plus layerHeight times the index; the paper at
	/// index 2 rests at 0.0012.
	/// </summary>
	static List<Draggable> all = new List<Draggable>();
	static bool isDragEnabled = true;
	float remainsToDrag;
	Vector3 grabPoint;
	Vector3 grabPosition;
	Vector3 onTablePosition;
	Vector3 onTableTargetPos;
	Vector3 onTableVelocity;
	Vector3 onTableRotation;
	float phase = 0;
	float targetPhase = 0;
	float phaseVelocity;
	Plane plane = new Plane(Vector3.up, Vector3.zero);
	
	/// <summary>
	/// Appends this paper on top and recomputes the heights of every paper.
	/// </summary>
	void Add ()
	{
		all.Add(this);
		for (int i = 0; i < all.Count; i++)
			all[i].onTableTargetPos.y = tableHeight + layerHeight * i;
	}

	void OnEnable ()
	{
		angle = Random.Range(-10f, 10f);
		onTableTargetPos = transform.position;
		Add();
		onTableTargetPos.z = Mathf.Clamp(onTableTargetPos.z, -0.19f, 0.19f);
		onTableTargetPos.x = Mathf.Clamp(onTableTargetPos.x, -0.57f, 0.57f);
		onTablePosition = onTableTargetPos;
		// Yaw depends on position, x times 30 times (1.3 minus z) plus angle; at x 0.5, z 0 and
		// angle 0 it is 19.5 degrees.
		onTableRotation = new Vector3(90, onTableTargetPos.x * 30 * (-onTableTargetPos.z + 1.3f) + angle, 0);
	}

	void OnDisable ()
	{
		all.Remove(this);
	}
	
	void OnMouseDown ()
	{
		// Removing and re-adding moves the paper to the top of the stack; the extra 0.02 lifts it
		// while held.
		all.Remove(this);
		Add();
		onTableTargetPos.y += 0.02f;

		remainsToDrag = timeToDrag;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		float distance;
		plane.Raycast(ray, out distance);
		grabPoint = ray.GetPoint(distance);
		grabPosition = onTableTargetPos;
		
		if (isDragEnabled)
			audio.PlayOneShot(putDownSound);
	}
	
	void OnMouseDrag () {
		if (remainsToDrag > 0)
			remainsToDrag -= Time.deltaTime;

		if (isDragEnabled)
		{
			Vector3 enclosedMousePosition = Input.mousePosition;
			// Clamping the cursor to the screen keeps the paper within reach when the mouse leaves
			// the window.
			enclosedMousePosition.x = Mathf.Clamp(enclosedMousePosition.x, 0, Screen.width);
			enclosedMousePosition.y = Mathf.Clamp(enclosedMousePosition.y, 0, Screen.height);
			Ray ray = Camera.main.ScreenPointToRay(enclosedMousePosition);
			float distance;
			plane.Raycast(ray, out distance);
			Vector3 dragPoint = ray.GetPoint(distance);
			// Moving by the cursor's offset from grabPoint keeps the spot that was grabbed under
			// the cursor.
			onTableTargetPos = grabPosition + dragPoint - grabPoint;
		    onTableTargetPos.z = Mathf.Clamp(onTableTargetPos.z, -0.19f, 0.19f);
		    onTableTargetPos.x = Mathf.Clamp(onTableTargetPos.x, -0.57f, 0.57f);
		    onTableRotation = new Vector3(90, onTableTargetPos.x * 30 * (-onTableTargetPos.z + 1.3f) + angle, 0);
		}
	}
	
	void OnMouseUp ()
	{
		onTableTargetPos.y = tableHeight + (all.Count - 1) * layerHeight;
		if (isDragEnabled)
			audio.PlayOneShot(putDownSound);
		// A press counts as a click if it is released within timeToDrag and the paper moved less
		// than 0.03.
		if (remainsToDrag > 0 && Vector3.Distance(grabPosition, onTableTargetPos) < 0.03f)
		{	
			if (isDragEnabled)
			{
				targetPhase = 1;
				isDragEnabled = false;
				Vector3 boxSize = GetComponent<BoxCollider>().size;
				// While the paper is raised, its collider is scaled 100 times in x and y, so
				// clicks over a much larger area reach it; 0.01 undoes this.
				boxSize.x *= 100;
				boxSize.y *= 100;
				GetComponent<BoxCollider>().size = boxSize;
				SendMessage("Pick", SendMessageOptions.DontRequireReceiver);
				audio.PlayOneShot(pickSound);
			}
			else if (Variables.values["PapersBlocked"] == 0)
			{
				targetPhase = 0;
				isDragEnabled = true;
				Vector3 boxSize = GetComponent<BoxCollider>().size;
				boxSize.x *= 0.01f;
				boxSize.y *= 0.01f;
				GetComponent<BoxCollider>().size = boxSize;
				SendMessage("PutDown", SendMessageOptions.DontRequireReceiver);
				audio.PlayOneShot(putDownSound);
			}
		}
	}
	
	void Update ()
	{
		onTablePosition = Vector3.SmoothDamp(onTablePosition, onTableTargetPos, ref onTableVelocity, 0.05f);
		phase = Mathf.SmoothDamp(phase, targetPhase, ref phaseVelocity, 0.1f);

		transform.eulerAngles = onTableRotation;
		// A phase of 0 leaves the paper at its table pose and 1 puts it at the viewpoint.
		transform.position = Vector3.Lerp(onTablePosition, PaperViewpoint.mainTransform.position, phase);
		transform.rotation = Quaternion.Lerp(transform.rotation, PaperViewpoint.mainTransform.rotation, phase);
	}
}
