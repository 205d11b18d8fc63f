/*
 * Runs a dialogue script stored as XML, one node at a time. Play walks from currentNode in
 * document order, and PlayNode returns true to go on or false once it has handed control
 * elsewhere: to DialogueMenu for a p node, to a nested Play for a condition, or to StartFrom for a
 * jump. The walk resumes when the menu calls StartNext or StartFrom. currentNode is the shared
 * cursor and xmlDoc the script it points into.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class DialoguePlayer: MonoBehaviour
{
	public static DialoguePlayer main;

	public string startLabel;

	/// <summary>
	/// LoadXml replaces this document, and labels are searched only in the document loaded at the
	/// time.
	/// </summary>
	XmlDocument xmlDoc = new XmlDocument();
	XmlNode currentNode;

	void Awake ()
	{
		main = this;
	}

	/// <summary>
	/// Never descends into children: it takes the next sibling, or climbs to the nearest ancestor
	/// that has one, and returns null at the end of the document. From the last child of an a node,
	/// the walk therefore passes over the remaining a and sound siblings, which PlayNode does not
	/// handle, and resumes after the enclosing p.
	/// </summary>
	XmlNode GetNext (XmlNode current)
	{
		if (current == null)
			return null;
		if (current.NextSibling != null)
			return current.NextSibling;
		if (current.ParentNode != null)
		{
			XmlNode parentNext = GetNext(current.ParentNode);
			if (parentNext != null)
				return parentNext;
		}
		return null;
	}
	
	/// <summary>
	/// When the resource is missing it returns false and leaves the previous document loaded.
	/// </summary>
	public bool LoadXml(string xmlName)
	{
		TextAsset textAsset = Resources.Load(xmlName, typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			print("XML file \"" + xmlName + "\" was not found");
			return false;
		}
		xmlDoc.LoadXml(textAsset.text);
		return true;
	}
	
	void Start ()
	{
		StartFrom(startLabel);
	}
	
	/// <summary>
	/// A label such as "intro/start" first loads the resource "intro" and then looks for "start".
	/// "intro/" loads the file and starts at its beginning.
	/// </summary>
	public void StartFrom (string label)
	{
		if (label != null && label != string.Empty && label.Contains("/"))
		{
			if (!LoadXml(label.Remove(label.IndexOf('/'))))
				return;
			label = label.Substring(label.IndexOf('/') + 1);
		}
		
		// An empty label starts at the first child of the document's first child.
		if (label == null || label == string.Empty)
			currentNode = xmlDoc.FirstChild.FirstChild;
		else
		{
			XmlNode foundNode = null;
			XmlNodeList labelNodes = xmlDoc.GetElementsByTagName("label");
			foreach (XmlNode node in labelNodes)
			{
				// The first label whose trimmed text matches wins, and play starts at the node
				// after it, so the label itself is never played.
				if (node.InnerText.Trim() == label)
				{
					foundNode = GetNext(node);
					break;
				}
			}
			if (foundNode == null)
			{
				print("Label \"" + label + "\" was not found");
				// If the label is not found, currentNode is left unchanged and nothing plays.
				return;
			}
			currentNode = foundNode;
		}
		Play();
	}

	public void StartFrom (XmlNode node)
	{
		currentNode = node;
		Play();
	}
	
	public void StartNext ()
	{
		currentNode = GetNext(currentNode);
		Play();
	}
	
	public void Play ()
	{
		// Runs synchronously until a node yields or the walk ends. A yielding node stays in
		// currentNode, so a later StartNext continues after it.
		while (currentNode != null && PlayNode(currentNode))
			currentNode = GetNext(currentNode);
	}

	bool PlayNode (XmlNode node)
	{
		XmlAttributeCollection nodeAttributes = node.Attributes;
		XmlNode attribute = null;
		if (nodeAttributes != null)
			attribute = nodeAttributes["if"];
		// A failing "if" skips the node together with its children, and the walk continues.
		if (attribute != null && !Variables.AskByString(attribute.Value))
			return true;
		
		switch (node.Name)
		{
			case "condition":
				if (node.HasChildNodes)
				{
					// The nested Play runs the children. Returning false stops the outer loop so
					// the walk is not continued twice.
					StartFrom(node.FirstChild);
					return false;
				}
				return true;
			case "p":
				DialogueMenu.Input menuInput = new DialogueMenu.Input();
				List<string> options = new List<string>();
				List<string> optionConditions = new List<string>();
				List<XmlNode> optionNodes = new List<XmlNode>();
				List<bool> optionsOnPaper = new List<bool>();
				foreach (XmlNode child in node.ChildNodes)
					switch (child.Name)
					{
						case "a":
							XmlNode answerAttribute = child.Attributes["text"];
							if (answerAttribute != null)
								options.Add(answerAttribute.Value);
							else
								options.Add("...");
							answerAttribute = child.Attributes["if"];
							if (answerAttribute != null)
								optionConditions.Add(answerAttribute.Value);
							else
								optionConditions.Add(null);
							answerAttribute = child.Attributes["paper"];
							if (answerAttribute != null)
								optionsOnPaper.Add(bool.Parse(answerAttribute.Value));
							else
								optionsOnPaper.Add(false);
							// An answer with no children continues after the p node.
							if (child.HasChildNodes)
								optionNodes.Add(child.FirstChild);
							else
								optionNodes.Add(GetNext(node));
							break;
						case "sound":
							if (child.Attributes != null)
							{
								attribute = child.Attributes["if"];
								if (attribute != null && !Variables.AskByString(attribute.Value))
									continue;
							}
							// The sound's inner text names the clip unless a clip attribute
							// overrides it. The auto attribute makes the menu advance when the
							// clip ends.
							menuInput.clip = child.InnerText;
							foreach (XmlNode soundAttribute in child.Attributes)
								switch (soundAttribute.Name)
								{
									case "clip":
										menuInput.clip = soundAttribute.Value;
										break;
									case "auto":
										menuInput.timed = bool.Parse(soundAttribute.Value);
										break;
									case "source":
										menuInput.sourceName = soundAttribute.Value;
										break;
								}
							if (child.HasChildNodes)
								menuInput.defaultNode = child.FirstChild;
							else
								menuInput.defaultNode = GetNext(node);
							break;
					}
				// With no answers, a single "..." button is added and the menu is made timed, so
				// the end of the clip advances to defaultNode.
				if (options.Count == 0)
				{
					options.Add("...");
					menuInput.timed = true;
					if (menuInput.defaultNode != null)
						optionNodes.Add(menuInput.defaultNode);
					else
						optionNodes.Add(GetNext(node));
					optionConditions.Add(null);
					optionsOnPaper.Add(false);
				}
				menuInput.isOptionOnPaper = optionsOnPaper.ToArray();
				menuInput.optionTexts = options.ToArray();
				menuInput.optionNodes = optionNodes.ToArray();
				menuInput.optionConditions = optionConditions.ToArray();
				if (menuInput.clip != null || menuInput.optionTexts != null)
				{
					DialogueMenu.main.Run(menuInput);
					// The walk pauses here until DialogueMenu calls back.
					return false;
				}
				return true;
			case "var":
				Variables.SetFromString(node.InnerText);
				return true;
			case "jump":
				// The jump text is treated as a label and may name another file.
				StartFrom(node.InnerText);
				return false;
		}
		return true;
	}
}
