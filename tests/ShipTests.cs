/*
 * Plays the game aboard the ship, through the same Play base class, and checks the terminal, the
 * warp prompt, the engines, flight, the camera and screenshots. Keys, held keys, mouse moves and
 * waits are given as input lines to Run. Results are read from the typing and planetGen statics,
 * from named text meshes and renderers, and from the captured console output.
 */
using UnityEngine;
using Xunit;

/// <summary>Aboard the ship: the terminal, warping, the engines, the camera.</summary>
public class ShipTests : Play {
	[Fact]
	public void TerminalTypesErasesAndBlinksACursor () {
		// Backspace removes the x, leaving "war". After the wait, the blinking cursor is shown as
		// a trailing underscore on the mesh but not in currentText.
		Run ("type warx", "Backspace", "", "wait 7");
		Assert.Equal ("war", Terminal.currentText);
		Assert.Equal ("war_", Text ("typingText"));
	}

	[Fact]
	public void UnknownCommandLocksTheTerminalUntilAKeyOrASecond () {
		// After the 45-step wait the error is still shown; 10 more steps unlock the terminal with
		// the text cleared.
		Run ("type xyz", "Return", "wait 45");
		Assert.Equal ("*_command_unknown", Text ("typingText"));
		Run ("wait 10");
		Assert.True (Terminal.canType);
		Assert.Equal ("", Terminal.currentText);
		// A key pressed during the lock unlocks the terminal at once and is kept as the first
		// character.
		Run ("type xyz", "Return", "type w", "");
		Assert.Equal ("w", Terminal.currentText);
	}

	[Fact]
	public void SpaceKeepsTheTextEscapeClearsItAndReturnReopens () {
		// Space closes the terminal but keeps the typed text. Return reopens it, and Escape then
		// closes it and clears the text.
		Run ("type wa", "Space");
		Assert.False (typing.typeMode);
		Assert.Equal ("wa", Terminal.currentText);
		Run ("Return", "Escape");
		Assert.False (typing.typeMode);
		Assert.Equal ("", Terminal.currentText);
		Run ("Space");
		Assert.True (typing.typeMode);
	}

	[Fact]
	public void WarpNeedsTheEnginesOnAndFuel () {
		// Landing with DownArrow turns the engines off, so warp is refused. UpArrow turns them
		// back on, and with no fuel the noFuel sign replaces the warp prompt.
		Run ("Space", "DownArrow", "Space", "type warp", "Return");
		Assert.Equal ("*_error:_engines_off", Text ("typingText"));
		Run ("wait 60", "Space", "UpArrow", "Space");
		Terminal.fuel = 0;
		Run ("type warp", "Return", "");
		Assert.True (Shown ("noFuel"));
		Assert.False (Shown ("warpPrompt"));
	}

	[Fact]
	public void WarpCodeIsShownInPairsAndEnterWarps () {
		// "1234", then Backspace, then "456" leaves "123456", shown in pairs as "12·34·56".
		Run ("type warp", "Return", "type 1234", "Backspace", "type 456", "", "");
		Assert.Equal ("12·34·56", Text ("warpPrompt"));
		Assert.True (Shown ("warpValidation"));
		Terminal.fuel = 36;
		// A warp costs one unit of fuel, here 36 to 35, and sets the coordinates from the three
		// pairs.
		Run ("Return", "wait 40");
		Assert.Equal (new Vector3 (12, 34, 56), planetGen.coordinates);
		Assert.Equal (35, Terminal.fuel);
		Assert.Equal ("...IIIIIII  fuel", Text ("fuel"));
	}

	[Fact]
	public void WarpPromptRejectsLettersAndClosesOnSpaceOrBackspace () {
		// Letters make the code invalid, and after the wait the prompt closes by itself.
		Run ("type warp", "Return", "type 12ab56", "", "");
		Assert.True (Shown ("warpInvalid"));
		Run ("wait 70");
		Assert.False (Shown ("warpPrompt"));
		Assert.False (typing.warpCoord);
		// Space closes a valid prompt without warping. Backspace on an empty prompt closes it and
		// returns to typing, so the coordinates stay at zero.
		Run ("type warp", "Return", "type 123456", "", "", "Space");
		Assert.False (Shown ("warpPrompt"));
		Run ("wait 60", "type warp", "Return", "Backspace", "");
		Assert.False (Shown ("warpPrompt"));
		Assert.True (typing.typeMode);
		Assert.Equal (Vector3.zero, planetGen.coordinates);
	}

	[Fact]
	public void WarpZoomsInThenArrivesAtTheSamePlaceForTheSameCode () {
		Camera view = Get<Camera> ("Main Camera");
		// During the warp the field of view dips below 60, between 52 and 59, and returns to 60 on
		// arrival.
		Run ("type warp", "Return", "type 445566", "", "Return", "wait 10");
		Assert.InRange (view.fieldOfView, 52, 59);
		Run ("wait 30", "Space");
		Assert.Equal (60, view.fieldOfView);
		Assert.Contains ("anim blackStuff: closeToReopen", output.ToString ());
		Assert.True (planetGen.isPlanet);
		// Entry 0 is the starting place; arriving at 445566 adds entry 1. Two more warps add two
		// more entries, four in all, and the same code gives back the same planet size.
		Assert.Equal (new Vector3 (44, 55, 66), typeLog.logEntries[1].coordinates);
		float size = planetGen.sizePlanet;
		Warp ("121212");
		Warp ("445566");
		Assert.Equal (size, planetGen.sizePlanet);
		Assert.Equal (size, Find ("planet").localScale.x);
		Assert.Equal (4, typeLog.logEntries.Count);
	}

	[Fact]
	public void EmptySpaceHasNoPlanetAndKeepsTheTerminalOpen () {
		// 121212 leads to empty space: no planet, music list 6, a clear atmosphere, and disembark
		// is not a known command there.
		Warp ("121212");
		Assert.False (planetGen.isPlanet);
		Assert.False (Shown ("planet"));
		Assert.Equal (6, Music.currentList);
		Run ("Space", "");
		Assert.True (typing.typeMode);
		Assert.Equal ("space (1)", Music.audio.clip.name);
		Assert.Equal (0, Get<Renderer> ("atmosphere").material.GetColor ("_TintColor").a);
		Run ("Space", "DownArrow", "type disembark", "Return");
		Assert.Equal ("*_command_unknown", Text ("typingText"));
	}

	[Fact]
	public void SolarRechargesOnlyWithoutFuel () {
		// With fuel left, solar is an unknown command. At zero fuel it adds one fuel and one year
		// of age, then asks the log question.
		Run ("type solar", "Return");
		Assert.Equal ("*_command_unknown", Text ("typingText"));
		Terminal.fuel = 0;
		Run ("wait 60", "type solar", "Return", "wait 3");
		Assert.Equal (1, Terminal.fuel);
		Assert.Equal (1, Terminal.age);
		Assert.Equal (".........I  fuel", Text ("fuel"));
		Assert.True (Shown ("logQuestion"));
		Run ("type yes", "Return", "");
		Assert.NotEqual ("*_command_unknown", Text ("typingText"));
		Run ("type hi", "Return", "wait 3");
		// Each logged word keeps its trailing space, so "hi" is stored as "hi ".
		Assert.Equal ("hi ", typeLog.logEntries[0].log);
		Assert.Equal ("You are young.", Text ("typingText"));
	}

	[Fact]
	public void ArrowsFlyAlongTheHeadingAndLandOnlyWithTheTerminalClosed () {
		Transform ship = Find ("ship");
		// With the terminal open, UpArrow does not move the ship.
		Run ("hold UpArrow 10");
		Assert.Equal (Vector3.zero, ship.position);
		// With the terminal closed and the mouse at x=18, 10 held steps move the ship one unit
		// along x.
		Run ("Space", "mousex=18", "hold UpArrow 10");
		Assert.Equal (new Vector3 (1, 0, 0), ship.position);
		Run ("DownArrow");
		Assert.False (shipMovement.hovering);
		// DownArrow lands the ship; holding UpArrow lifts it off again, and 6 steps add only half
		// a unit.
		Run ("hold UpArrow 6");
		Assert.True (shipMovement.hovering);
		Assert.Equal (new Vector3 (1.5f, 0, 0), ship.position);
	}

	[Fact]
	public void CameraFollowsTheShipAndThePlanetTurnsWithTheMouse () {
		Transform ship = Find ("ship"), view = Find ("Main Camera");
		// The ship turns left to a yaw between 100 and 120, while dragging with the mouse button
		// turns the planet about 4 degrees. The camera sits on the anchor and looks straight at
		// the ship.
		Run ("hold LeftArrow 20", "mousex=2 Mouse0", "wait 20");
		Assert.InRange (ship.rotation.eulerAngles.y, 100, 120);
		Assert.Equal (Find ("anchor").position, view.position);
		Assert.InRange (Vector3.Distance (view.forward, (ship.position - view.position).normalized), 0, 0.001f);
		Assert.InRange (Find ("planet").rotation.eulerAngles.y, 3.9f, 4.1f);
		Disembark (0);
		// Off the ship, RightArrow turns the cameraPoint between 5 and 8 degrees, and the camera
		// follows it.
		Run ("hold RightArrow 30");
		Transform point = Find ("cameraPoint");
		Assert.InRange (point.localEulerAngles.y, 5, 8);
		Assert.Equal (point.position, view.position);
	}

	[Fact]
	public void IndicatorPointsTowardTheTypedCoordinates () {
		// The code is typed but the prompt is closed with Space, so no warp happens. After the
		// wait, the line's second point and the target both lie along the unit direction of (12,
		// 34, 56).
		Run ("type warp", "Return", "type 123456", "", "", "Space", "wait 150");
		Vector3 toward = new Vector3 (12, 34, 56).normalized;
		Assert.InRange (Vector3.Distance (toward, Get<LineRenderer> ("line").GetPosition (1)), 0, 0.01f);
		Assert.InRange (Vector3.Distance (toward, Find ("target").position - Find ("distanceIndicator").position), 0, 0.1f);
	}

	[Fact]
	public void F12SavesNumberedScreenshotsAtTwiceTheSize () {
		// Two F12 presses save screen0 and screen1 in turn, each at twice the size.
		Run ("F12", "F12");
		Assert.Contains ("screenshot: screen0.png x2\nscreenshot: screen1.png x2", output.ToString ());
	}
}
