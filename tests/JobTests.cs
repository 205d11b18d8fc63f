/*
 * Drives the example scene through Play's helpers and checks what it prints, what GUI.drawn holds,
 * and the state of transforms, lights and Variables.values. xUnit makes a new instance for each
 * test, so Play's constructor gives each one a freshly built scene with empty variables. Waits
 * count frames of 0.02 seconds, so each wait sets how many frames pass before a check.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job in shared/JOBS.md, in its order.
/// </summary>
public class JobTests: Play
{
	[Fact]
	public void TitleClickPlaysTheMovieAndASecondClickTheVillain ()
	{
		// A press at x -5, off the screen's left edge, starts nothing, and the title is still
		// drawn.
		Assert.DoesNotContain("Intro", Run("mouse -5 360", "press Mouse0", "release Mouse0"));
		Assert.Contains("<Title>", GUI.drawn);
		// Pixel 640 360 is the centre of the 1280 by 720 screen.
		string movie = Run("mouse 640 360", "press Mouse0", "release Mouse0");
		Assert.Contains("Cloak plays Intro", movie);
		Assert.Contains("GUI: <IntroMovie>", movie);
		Assert.Contains("Cloak plays Villain", Run("press Mouse0", "release Mouse0"));
		Assert.True(Get<IntroCloak>("Cloak").enabled);
	}

	[Fact]
	public void SkippingTheCloakLiftsItAndStartsLookingAroundAndTheDialogue ()
	{
		Run("mouse 640 360", "press Mouse0", "release Mouse0", "press Mouse0", "release Mouse0");
		// 0.9 seconds is 45 frames, too early for the "..." button; it is there 0.2 seconds later.
		Assert.DoesNotContain("[...]", Run("wait 0.9"));
		string skipped = Run("wait 0.2", "click ...", "wait 0.6");
		// The cloak was built at y -0.15 and must have risen to 0.5.
		Assert.Equal(0.5f, GameObject.Find("Cloak").transform.position.y, 3);
		Assert.True(Get<Head>("Main Camera").enabled);
		Assert.Contains("Voice plays Hello", skipped);
	}

	[Fact]
	public void DialogueStartsAtItsLabelAndPlaysVarsAndConditions ()
	{
		string first = Intro();
		Assert.Contains("Voice plays Hello", first);
		Assert.Contains("[Who is this?] | [Yes.]", first);
		Assert.Contains("Voice plays Hurry", Run("click Yes.", "wait 0.3"));
		Assert.Equal(1, Variables.values["Calls"]);
	}

	[Fact]
	public void AnswerGoesIntoItsChildrenAndALineWithoutAnswersMovesOnWhenItsVoiceEnds ()
	{
		Intro();
		string keeper = Run("click Who is this?", "wait 0.3");
		Assert.Contains("Voice plays Keeper", keeper);
		Assert.Contains("| [...]", keeper);
		Assert.Contains("Voice plays Hurry", Run("wait 1.1"));
	}

	[Fact]
	public void VoiceFadesOutBeforeTheNextLinePlays ()
	{
		Intro();
		// 0.2 seconds after the answer, no voice has started and the old one is below half volume;
		// 0.1 seconds more brings the next line.
		Assert.DoesNotContain("Voice plays", Run("click Yes.", "wait 0.2"));
		Assert.True(Get<AudioSource>("Voice").volume < 0.5f);
		Assert.Contains("Voice plays Hurry", Run("wait 0.1"));
	}

	[Fact]
	public void ClickBringsAPaperToTheViewpointAndBackAndADragSlidesIt ()
	{
		Transform paper = GameObject.Find("PaperBattery").transform;
		Transform other = GameObject.Find("PaperFlashlight").transform;
		Run("wait 0.5");
		Assert.Equal(0.0011f, other.position.y, 4);
		// The camera sits at y 0.4, z -0.4, tilted 45 degrees down, so it looks at the origin. At
		// tan 30° / 360 per pixel, 220 pixels left of centre is a sideways slope of about 0.353.
		// Over the 0.566 run to the origin, that lands near x -0.2, on PaperBattery. Pixel 860
		// reaches PaperFlashlight at 0.2 the same way.
		Assert.Contains("PaperBattery plays Pick", Click(420, 360));
		Assert.True(Vector3.Distance(paper.position, PaperViewpoint.mainTransform.position) < 0.01f);
		Assert.Contains("PaperBattery plays PutDown", Click(420, 360));
		Assert.Equal(-0.2f, paper.position.x, 2);
		// Dragging from 860 to 960 pushes PaperFlashlight past x 0.25 and leaves it higher than
		// the other paper.
		Run("mouse 860 360", "press Mouse0", "mouse 960 360", "release Mouse0", "wait 0.5");
		Assert.True(other.position.x > 0.25f);
		Assert.True(other.position.y > paper.position.y);
	}

	[Fact]
	public void PaperVariableIsOneOncePickedAndTwoOncePutDown ()
	{
		Click(860, 360);
		Assert.Equal(1, Variables.values["PaperFlashlight"]);
		Click(860, 360);
		Assert.Equal(2, Variables.values["PaperFlashlight"]);
	}

	[Fact]
	public void KeysAndARightDragTurnTheHeadWithinItsLimits ()
	{
		Intro();
		Transform head = GameObject.Find("Main Camera").transform;
		Run("press D", "press S", "wait 1", "release D", "release S", "wait 0.5");
		Assert.Equal(60, head.eulerAngles.x, 1);
		Assert.Equal(60, head.eulerAngles.y, 1);
		Run("press Mouse1", "mouse 1000 360", "release Mouse1", "press W", "wait 1", "release W", "wait 0.5");
		Assert.Equal(0, head.eulerAngles.x, 1);
		Assert.Equal(30, head.eulerAngles.y, 1);
	}

	[Fact]
	public void LampDimsToItsIntensityTimesMultiplierWithTheBlinkSoundAndComesBack ()
	{
		Light lamp = Get<Light>("Lamp");
		string played = "";
		float dimmest = 1;
		bool back = false;
		// 125 frames are 2.5 seconds, longer than the timeToBlink of 2 that Build sets.
		for (int frame = 0; frame < 125; frame++)
		{
			played += Run("wait 0.02");
			dimmest = Math.Min(dimmest, lamp.intensity);
			back |= dimmest < 1 && lamp.intensity == 1;
		}
		Assert.Contains("Lamp plays Blink", played);
		// The lamp's intensity of 1 times Build's multiplier of 0.5.
		Assert.Equal(0.5f, dimmest);
		Assert.True(back);
	}

	[Fact]
	public void HealthLampTakesTheColourOfTheHealthLeft ()
	{
		Light lamp = Get<Light>("HealthLamp");
		ToBattery();
		Assert.Equal(new Color(0, 1, 0), lamp.color);
		Run("click I don't know.", "wait 0.02");
		Assert.Equal(new Color(1, 1, 0), lamp.color);
	}

	[Fact]
	public void EndingShowsWhenEndIsOneAndHidesAtZero ()
	{
		ToBattery();
		Click(420, 360);
		Click(420, 360);
		string ending = Run("click Change the battery.", "wait 1.5");
		Assert.Contains("Ending plays Ending", ending);
		Assert.Contains("GUI: <EndingSplash>", ending);
		Variables.values["End"] = 0;
		Run("wait 0.02");
		Assert.DoesNotContain("<EndingSplash>", GUI.drawn);
	}

	[Fact]
	public void DebugListShowsTheDefaultsAndCtrlShiftAltVTogglesIt ()
	{
		Run("press V", "release V");
		Assert.Contains("Health: 3", GUI.drawn);
		// The modifier keys stay held, so V arrives with all three of them down.
		Run("press LeftControl", "press LeftShift", "press LeftAlt", "press V");
		Assert.Equal(new[] { "<Title>" }, GUI.drawn);
	}

	[Fact]
	public void EscapeQuits ()
	{
		// The frame that quits prints "quit" last; the rest of the second runs no frames.
		Assert.EndsWith("quit" + Environment.NewLine, Run("press Escape", "wait 1"));
		Assert.True(Application.hasQuit);
	}
}
