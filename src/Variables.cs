/*
 * Holds the game state as named integers in one static dictionary shared by all code, which Awake
 * resets to starting values. Condition strings are evaluated against it by AskByString, and
 * SetFromString applies assignment strings to it. A debug overlay lists every entry and is toggled
 * with Ctrl+Shift+Alt+V.
 */
using UnityEngine;
using System.Collections.Generic;

public class Variables : MonoBehaviour {
	/// <summary>
	/// Being static, every instance and caller reads the same entries, and each Awake overwrites
	/// the listed keys.
	/// </summary>
	public static Dictionary<string, int> values = new Dictionary<string, int>();
	
	void Awake () {
		values["End"] = 0;
		values["Health"] = 3;
		values["Room00Battery"] = 0;
		values["Room00FlashButton"] = 1;
		values["Room00FlashOpen"] = 0;
		values["Room00FloodDoor"] = 0;
		values["Room00Name"] = 0;
		values["Room02Pump"] = 1;
		values["Room02Visited"] = 0;
		values["PaperBattery"] = 0;
		values["PaperFlashlight"] = 0;
		values["PapersBlocked"] = 0;
	}
	
	public static bool AskByString(string expression) {
		// OR is split first, so it binds looser than AND: "A=1 AND B=2 OR C>0" is read as (A=1 AND
		// B=2) OR C>0. There are no parentheses.
		string[] statements = expression.Split(new string[] {"OR"}, System.StringSplitOptions.RemoveEmptyEntries);
		if (statements.Length > 1) {
			bool result = false;
			
			foreach(string statement in statements) {
				// Stops at the first true part.
				if (AskByString(statement)) {
					result = true;
					break;
				}
			}
			
			return result;
		}
		
		statements = expression.Split(new string[] {"AND"}, System.StringSplitOptions.RemoveEmptyEntries);
		if (statements.Length > 1) {
			bool result = true;
			
			foreach(string statement in statements) {
				if (!AskByString(statement)) {
					result = false;
					break;
				}
			}
			
			return result;
		}
		
		// The first =, < or > found splits a single comparison into name and value.
		int symbol = expression.IndexOfAny(new char[]{'=', '<', '>'});
		if (symbol == -1) {
			print("Expression \"" + expression + "\" must contain =, < or >");
			return false;
		}
		
		string variableName = expression.Remove(symbol).Trim();
		// An unknown left-hand name makes the comparison false rather than throwing.
		if (!values.ContainsKey(variableName)) {
			print("Variable \"" + variableName + "\" was not found");
			return false;
		}
		
		string value = expression.Substring(symbol + 1).Trim();
		int number;
		switch (expression[symbol]) {
		case '=':
			// The right side is first tried as a variable name and then as an integer, so
			// "Health>2" with Health 3 gives true.
			if (values.ContainsKey(value)) {
				return (values[variableName] == values[value]);
			}
			if (int.TryParse(value, out number)) {
				return (values[variableName] == number);
			}
			print ("Can not find the value in \"" + expression + "\"");
			break;
		case '<':
			if (values.ContainsKey(value)) {
				return (values[variableName] < values[value]);
			}
			if (int.TryParse(value, out number)) {
				return (values[variableName] < number);
			}
			print ("Can not find the value in \"" + expression + "\"");
			break;
		case '>':
			if (values.ContainsKey(value)) {
				return (values[variableName] > values[value]);
			}
			if (int.TryParse(value, out number)) {
				return (values[variableName] > number);
			}
			print ("Can not find the value in \"" + expression + "\"");
			break;
		}
		// Reached only when the right side is neither a known name nor an integer.
		return false;
	}
	
	public static void SetFromString(string expression) {
		// The first =, - or + decides the operation. In "X=-1" the '=' comes first, so X becomes
		// -1.
		int symbol = expression.IndexOfAny(new char[]{'=', '-', '+'});
		if (symbol == -1){
			return;
		}
		
		string variableName = expression.Remove(symbol).Trim();
		string value = expression.Substring(symbol + 1).Trim();
		int number;
		
		switch (expression[symbol]) {
		case '=':
			// '=' may create a new key, because the target name is not checked.
			if (values.ContainsKey(value)) {
				values[variableName] = values[value];
				break;
			}
			if (int.TryParse(value, out number)) {
				values[variableName] = number;
				break;
			}
			print ("Can not find the value in \"" + expression + "\"");
			
			break;
		case '-':
			if (values.ContainsKey(value)) {
				values[variableName] -= values[value];
				break;
			}
			// "Health-1" with Health 3 leaves 2.
			if (int.TryParse(value, out number) && values.ContainsKey(variableName)) {
				values[variableName] -= number;
				break;
			}
			print ("Can not find the value in \"" + expression + "\"");
			break;
		case '+':
			if (values.ContainsKey(value)) {
				values[variableName] += values[value];
				break;
			}
			if (int.TryParse(value, out number) && values.ContainsKey(variableName)) {
				values[variableName] += number;
				break;
			}
			print ("Can not find the value in \"" + expression + "\"");
			break;
		}
	}
	
	public bool debug = true;
	private Vector2 scroll;
	
	void Update() {
		// V must be pressed while the three left modifiers are held.
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.V)) {
			debug = !debug;
		}
	}
	
	void OnGUI() {
		if (debug) {
			// A 150-pixel-wide scroll column lists each name and value.
			scroll = GUILayout.BeginScrollView(scroll, GUILayout.Width(150f));
			
			foreach (var pair in values) {
				GUILayout.Label(pair.Key + ": " + pair.Value);
			}
			
			GUILayout.EndScrollView();
		}
	}
}
