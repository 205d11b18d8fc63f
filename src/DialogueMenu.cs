/*
 * Shows one step of the dialogue and hands control back to DialoguePlayer. Run receives an Input
 * built by DialoguePlayer, plays its clip on the SoundSource whose name matches, and enables the
 * component so OnGUI starts drawing. OnGUI draws the options whose conditions pass as buttons:
 * options marked as on paper go in a left column and the rest in a right column. A click, or the
 * end of a timed clip, disables the menu and calls StartNext or StartFrom on DialoguePlayer.main.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class DialogueMenu: MonoBehaviour
{
	public static DialogueMenu main;

	/// <summary>
	/// Option arrays are parallel and share one index per option; a null entry in optionConditions
	/// means the option is always shown.
	/// </summary>
	[Serializable]
	public class Input
	{
		public string clip;
		public float startTime;
		public float endTime;
		public string sourceName;
		public string[] optionTexts;
		public string[] optionConditions;
		public XmlNode[] optionNodes;
		public bool timed;
		public bool[] isOptionOnPaper;
		public XmlNode defaultNode;
	};

	public GUISkin skin;

	Input data;
	
	public SoundSource soundSource;

	void Awake ()
	{
		main = this;
	}

	/// <summary>
	/// Called by the SoundSource when the clip finishes; an untimed menu ignores it and keeps
	/// waiting for a click.
	/// </summary>
	void OnSoundEnd ()
	{
		if (data.timed)
		{
			enabled = false;
			if (data.defaultNode == null)
				DialoguePlayer.main.StartNext();
			else
				DialoguePlayer.main.StartFrom(data.defaultNode);
		}
	}

	public void Run (Input input)
	{
		data = input;
		
		// Stops any line still playing from the previous step so two clips do not overlap.
		if (soundSource != null)
		{
			soundSource.Stop();
			soundSource = null;
		}
			
		if (data.clip != null)
		{
			AudioClip clip = Resources.Load(data.clip, typeof(AudioClip)) as AudioClip;
			if (clip == null)
				print("Audio clip \"" + data.clip + "\" was not found");
			else
			{
				// The first SoundSource whose GameObject name equals sourceName is used.
				foreach (SoundSource source in FindObjectsOfType(typeof(SoundSource)))
					if (source.name == data.sourceName)
					{
						soundSource = source;
						break;
					}
				if (soundSource != null)
				{
					soundSource.Play(clip);
					soundSource.onEnd = OnSoundEnd;
				}
				else
					print("Audio source \"" + data.sourceName + "\" was not found");
			}
		}
		
		// OnGUI runs only while the component is enabled, so this is what makes the options
		// appear.
		enabled = true;
	}

	void OnGUI ()
	{
		GUI.skin = skin;
		GUI.depth = 10;
		XmlNode node = null;
		List<int> paperOptionIndexes = new List<int>();
		List<int> otherOptionIndexes = new List<int>();
		// Conditions are rechecked on every OnGUI call, so options appear or vanish as variables
		// change while the menu is open.
		if (data.optionTexts != null)
			for (int i = 0; i < data.optionTexts.Length; i++)
				if (data.optionConditions[i] == null || Variables.AskByString(data.optionConditions[i]))
				{
					if (data.isOptionOnPaper[i])
						paperOptionIndexes.Add(i);
					else
						otherOptionIndexes.Add(i);
				}
		// The left column is 150 pixels wide at x 16; two flexible spaces above and one below push
		// the buttons about two thirds of the way down.
		GUILayout.BeginArea(new Rect(16, 0, 150, Screen.height));
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		foreach (int i in paperOptionIndexes)
		{
			if (GUILayout.Button(data.optionTexts[i]))
			{
				node = data.optionNodes[i];
				
				if (soundSource != null)
				{
					soundSource.Stop();
					soundSource = null;
				}
				
				enabled = false;
				if (node == null)
					DialoguePlayer.main.StartNext();
				else
					DialoguePlayer.main.StartFrom(node);
				return;
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The right column is 250 pixels wide and ends 16 pixels from the right edge; on a 1280
		// wide screen it starts at x 1014.
		GUILayout.BeginArea(new Rect(Screen.width - 266, 0, 250, Screen.height));
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		foreach (int i in otherOptionIndexes)
		{
			if (GUILayout.Button(data.optionTexts[i]))
			{
				node = data.optionNodes[i];
				
				if (soundSource != null)
				{
					soundSource.Stop();
					soundSource = null;
				}
				
				enabled = false;
				if (node == null)
					DialoguePlayer.main.StartNext();
				else
					DialoguePlayer.main.StartFrom(node);
				return;
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
