/*
 * Tests for the condition and assignment parser, the dialogue player's branching, jumps, timing
 * and answer layout, and the paper and intro movie controls. Most tests feed scripted input
 * through Run or Click and then check the drawn text, the logged output or the values in
 * Variables.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on. Rules.xml and Other.xml are the
/// tests' own scripts.
/// </summary>
public class RuleTests: Play
{
	[Fact]
	public void ConditionsBindAndBeforeOrAndCompareWithAVariableOrANumber ()
	{
		// Health<3 is false below, so Health is not 0. If OR were grouped first, (End=0 OR End=1)
		// AND Health=0 would be false, so a true result needs End=0 OR (End=1 AND Health=0).
		Assert.True(Variables.AskByString("End=0 OR End=1 AND Health=0"));
		Assert.False(Variables.AskByString("Health=3 AND End=1"));
		Assert.True(Variables.AskByString("Health>End"));
		Assert.False(Variables.AskByString("Health<3"));
		// An unknown variable compares as false, and so does a bare name with no operator.
		Assert.False(Variables.AskByString("Nobody=0"));
		Assert.False(Variables.AskByString("Health"));
	}

	[Fact]
	public void AssignmentsSetAddAndSubtractAndOnlyEqualsCreatesAVariable ()
	{
		// Health ends at End+5-2, and the asserted 3 holds only if End starts at 0.
		Variables.SetFromString("Health=End");
		Variables.SetFromString("Health+5");
		Variables.SetFromString("Health-2");
		Variables.SetFromString("New=2");
		// Adding to or subtracting from a name that does not exist creates nothing, unlike the "="
		// on the line above.
		Variables.SetFromString("Added+1");
		Variables.SetFromString("Taken-1");
		Assert.Equal(3, Variables.values["Health"]);
		Assert.Equal(2, Variables.values["New"]);
		Assert.False(Variables.values.ContainsKey("Added") || Variables.values.ContainsKey("Taken"));
	}

	[Fact]
	public void FailingIfSkipsANodeWithItsChildrenAndAConditionEntersItsOwn ()
	{
		DialoguePlayer.main.StartFrom("Rules/skip");
		Run("wait 0.02");
		Assert.False(Variables.values.ContainsKey("Skipped"));
		Assert.Equal(1, Variables.values["Entered"]);
		Assert.Contains("[Done]", GUI.drawn);
	}

	[Fact]
	public void JumpReachesAnotherFilesLabelAndAMissingFileOrLabelPlaysNothing ()
	{
		DialoguePlayer.main.StartFrom("Rules/jump");
		// Output captures what the call logs, so the missing file and the missing label are each
		// checked by their message.
		Assert.Contains("XML file \"Nowhere\" was not found", Output(() => DialoguePlayer.main.StartFrom("Nowhere/start")));
		Assert.Contains("Label \"nowhere\" was not found", Output(() => DialoguePlayer.main.StartFrom("Rules/nowhere")));
		// The wait lets the jump started first play its target line.
		Run("wait 0.02");
		Assert.Contains("[There]", GUI.drawn);
	}

	[Fact]
	public void ATimedLineMovesOnWhenItsVoiceEndsThoughItHasAnswers ()
	{
		DialoguePlayer.main.StartFrom("Rules/timed");
		Assert.Contains("[Wait]", Run("wait 0.5"));
		Assert.Contains("[After]", Run("wait 0.7"));
	}

	[Fact]
	public void HiddenAnswersStayOffAndPaperAnswersGoFirstInTheLeftColumn ()
	{
		DialoguePlayer.main.StartFrom("Rules/menu");
		Run("wait 0.02");
		Assert.Equal(new[] { "[Left]", "[Right]" }, GUI.drawn.Where(drawn => drawn.StartsWith("[")));
	}

	[Fact]
	public void AVoiceThatRunsOutWhileFadingStillHandsOverToTheNextLine ()
	{
		Intro();
		Assert.Contains("Voice plays Hurry", Run("wait 0.9", "click Yes.", "wait 0.3"));
	}

	[Fact]
	public void AHeldOrMovedPressIsADragNotAClick ()
	{
		// A press held for 0.3 seconds and a press moved 40 pixels before release each count as
		// drags, so PaperBattery keeps 0.
		Run("mouse 420 360", "press Mouse0", "wait 0.3", "release Mouse0", "wait 0.5");
		Run("press Mouse0", "mouse 460 360", "release Mouse0", "wait 0.5");
		Assert.Equal(0, Variables.values["PaperBattery"]);
	}

	[Fact]
	public void PuttingAPaperBackIsRefusedWhilePapersAreBlocked ()
	{
		Click(420, 360);
		// While PapersBlocked is 1 the second click is refused, so the count stays at 1 until the
		// flag clears.
		Variables.values["PapersBlocked"] = 1;
		Click(420, 360);
		Assert.Equal(1, Variables.values["PaperBattery"]);
		Variables.values["PapersBlocked"] = 0;
		Click(420, 360);
		Assert.Equal(2, Variables.values["PaperBattery"]);
	}

	[Fact]
	public void ADraggedPaperStaysWithinTheTable ()
	{
		Transform paper = GameObject.Find("PaperBattery").transform;
		// The drag ends far past the table's corner, and the paper is held at about x -0.57 and z
		// 0.19, checked to 3 decimal places.
		Run("mouse 420 360", "press Mouse0", "mouse 420 720", "mouse 0 720", "release Mouse0", "wait 0.5");
		Assert.Equal(-0.57f, paper.position.x, 3);
		Assert.Equal(0.19f, paper.position.z, 3);
	}

	[Fact]
	public void TheMoviesEndHandsOverToTheCloak ()
	{
		Run("mouse 640 360", "press Mouse0", "release Mouse0");
		// Waiting 3.1 seconds lets the movie end before the check.
		Assert.Contains("Cloak plays Villain", Run("wait 3.1"));
		Assert.True(Get<IntroCloak>("Cloak").enabled);
	}
}
