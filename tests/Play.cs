using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player would; each test starts from a fresh one.
/// </summary>
public class Play
{
	public Play ()
	{
		Variables.values.Clear();
		Game.Build();
	}

	/// <summary>
	/// What the game prints while it plays.
	/// </summary>
	protected static string Output (Action play)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			play();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static string Run (params string[] commands)
	{
		return Output(() => Array.ForEach(commands, Game.Command));
	}

	protected static string Click (int x, int y)
	{
		return Run("mouse " + x + " " + y, "press Mouse0", "release Mouse0", "wait 0.5");
	}

	/// <summary>
	/// Title, movie and villain; the cloak lifts at revealTime and the first line plays.
	/// </summary>
	protected static string Intro ()
	{
		return Run("mouse 640 360", "press Mouse0", "release Mouse0", "press Mouse0", "release Mouse0", "wait 4");
	}

	/// <summary>
	/// On to the question about the lamp, where the paper answer can be given.
	/// </summary>
	protected static string ToBattery ()
	{
		return Intro() + Run("click Yes.", "wait 0.5", "click ...", "wait 0.5", "click I am listening.", "wait 0.5");
	}

	protected static T Get<T> (string name) where T: Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
