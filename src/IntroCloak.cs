/*
 * Covers the view while the intro audio plays. Once revealTime passes or "..." is clicked, it
 * slides from y -0.15 to 0.5 over 1/speed seconds and enables Head and DialoguePlayer, then
 * disables itself.
 */
using UnityEngine;

public class IntroCloak: MonoBehaviour
{
	public GUISkin skin;
	public Head head;
	public float speed;
	public float revealTime;

	bool isDeleting = false;
	float phase = 0;

	void Update ()
	{
		if (isDeleting)
		{
			phase += Time.deltaTime * speed;
			if (phase > 1) enabled = false;
			transform.localPosition = new Vector3(0, Mathf.Lerp(-0.15f, 0.5f, phase), 0.2f);
			head.enabled = true;
			DialoguePlayer.main.enabled = true;
		}
		else if (audio.time > revealTime)
			isDeleting = true;
	}

	void OnGUI ()
	{
		// The skip button appears only after one second of audio.
		if (audio.time > 1)
		{
			GUI.skin = skin;
			GUILayout.BeginArea(new Rect(Screen.width - 266, 0, 250, Screen.height));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("..."))
			{
				audio.Stop();
				isDeleting = true;
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
}
