/*
 * Plays the game through the Play base class, which restarts a run with seed 7 before each test,
 * and checks what happens once the ship reaches a place: disembarking, staying and aging, writing
 * and rereading the log, radio and music, death by old age, and the end scene. Each test feeds
 * input lines to Run, then reads the result back from static script fields, named text meshes and
 * renderers, and the console output that Play captures. Markers such as "anim blackStuff: death"
 * and "level: end" are matched against that captured output.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>At a place: going out, staying, the log, music and radio, age and death, the end.</summary>
public class PlanetTests : Play {
	[Fact]
	public void DisembarkNeedsTheShipLandedAndShowsWhatIsInReach () {
		Transform view = Find ("Main Camera");
		// Right after the start the engines are still on, so disembark is refused; the wait lets
		// the terminal take input again before Disembark lands.
		Run ("type disembark", "Return");
		Assert.Equal ("*_error:_engines_on", Text ("typingText"));
		Run ("wait 60");
		Disembark (0);
		Assert.StartsWith ("<color=silver>You see nothing.", Text ("commands"));
		// Off the ship, the main camera sits exactly on the place's cameraPoint. After leaving and
		// a 110-step flight, it sits on the radio mast's own cameraPoint instead.
		Assert.Equal (Find ("cameraPoint").position, view.position);
		Run ("type leave", "Return", "wait 3");
		Assert.False (warpFov.disembarked);
		Assert.StartsWith ("<color=silver>available commands", Text ("commands"));
		Run ("UpArrow", "Space");
		Disembark (110);
		Assert.Contains ("You see an old radio mast. </color>stay<color=silver> - </color>leave<color=silver> - </color>climb", Text ("commands"));
		Assert.Equal (Find ("radioMastCollider").Find ("cameraPoint").position, view.position);
	}

	[Fact]
	public void StayAgesThePilotThroughTheBands () {
		Disembark (0);
		// Each pass sets the age, stays once and declines the log, and the age rises by one. For
		// example, 0 gives "You are young.", while 46 becomes 47 and gives "You are dying."
		foreach ((float age, string text) in new[] { (0f, "You are young."), (20f, "You are in your prime."), (40f, "You are getting old."), (46f, "You are dying.") }) {
			Terminal.age = age;
			Run ("type stay", "Return", "wait 3");
			Assert.True (Shown ("logQuestion"));
			Run ("type no", "Return", "wait 3");
			Assert.Equal (age + 1, Terminal.age);
			Assert.Equal (text, Text ("typingText"));
		}
	}

	[Fact]
	public void ThePlacesOwnWordShowsItsTextUntilReturn () {
		Disembark (110);
		Run ("type climb", "Return", "wait 3");
		Assert.Equal ("From the top of the mast the sky is full of ships.", Text ("sceneryText"));
		// While the place's text is shown the terminal takes no typing; Return hides the text and
		// the blackStuff animator logs "open".
		Assert.False (Terminal.canType);
		Run ("Return", "wait 3");
		Assert.False (Shown ("sceneryText"));
		Assert.Contains ("anim blackStuff: open", output.ToString ());
	}

	[Fact]
	public void LogIsWrappedSavedAndReadBackOnTheNextVisit () {
		Disembark (0);
		// "maybe" is not an answer to the log question, so the log mesh shows the unknown-command
		// error.
		Run ("type stay", "Return", "wait 3", "type maybe", "Return");
		Assert.Equal ("*_command_unknown", Text ("log"));
		Run ("wait 60", "type yes", "Return", "type the sky here is green and the ground sings softly", "Return", "wait 3");
		// The sentence is split into lines at word boundaries, and every word keeps its trailing
		// space, so the entry ends in "softly ".
		Assert.Equal ("the sky here is green \n and the ground sings \n softly ", typeLog.logEntries[0].log);
		Run ("type leave", "Return", "UpArrow", "Space");
		// Warping away and back to 000000 returns to the first place, where opening the log shows
		// the saved entry again; the shown lines may carry extra spaces, hence the pattern.
		Warp ("445566");
		Warp ("000000");
		Disembark (0);
		Run ("type stay", "Return", "wait 3", "type yes", "Return", "wait 3");
		Assert.Matches ("^the sky here is green +\n +and the ground sings +\n +softly", Text ("log"));
	}

	[Fact]
	public void RadioPlaysThePlacesTransmissionAndTheMusicDucksUnderIt () {
		Run ("wait 60");
		// The music first settles near 0.4. While the radio transmission plays, both music sources
		// drop together to between 0.12 and 0.15.
		Assert.InRange (Music.audio.volume, 0.39f, 0.41f);
		Run ("type radio", "Return", "wait 40");
		Assert.True (Music.sourceTransmissions.isPlaying);
		Assert.Equal ("transmission (1)", Music.sourceTransmissions.clip.name);
		Assert.InRange (Music.audio.volume, 0.12f, 0.15f);
		Assert.Equal (Music.audio.volume, Music.sourcePlanet2.volume);
	}

	[Fact]
	public void MusicSequenceComesFromTheCoordinatesWithoutRepeats () {
		// With Play's seed, the code 444444 decides the logged soundtrack, list 4, and the clips e
		// (1) and f (1) on the two music sources.
		Warp ("444444");
		Assert.Contains ("soundtrack : 45", output.ToString ());
		Assert.Equal (4, Music.currentList);
		Assert.Equal ("e (1)", Music.audio.clip.name);
		Assert.Equal ("f (1)", Music.sourcePlanet2.clip.name);
		Assert.True (ambienSound.volume > 0);
	}

	[Fact]
	public void ThePilotDiesOfOldAgeAndTheEndLoads () {
		Transform back = Find ("deathCam");
		// The death camera is tilted 15 degrees about x before the death. The later check then
		// needs its position to lie on its own backward axis from the point (0, 3, -12), so that
		// it looks straight at that point.
		back.rotation = Quaternion.Euler (15, 0, 0);
		Disembark (0);
		// At 49, one more stay reaches 50 and kills the pilot. The death camera takes over with
		// the fade opaque, the fade clears within the 100-step wait, and the end level loads after
		// 410 more.
		Terminal.age = 49;
		Run ("type stay", "Return", "wait 3", "type no", "Return", "wait 2");
		Assert.True (Get<Camera> ("deathCam").enabled);
		Assert.Equal (1, Get<SpriteRenderer> ("fade").color.a, 1);
		Run ("wait 100");
		Assert.Equal (0, Get<SpriteRenderer> ("fade").color.a, 2);
		Assert.InRange (Vector3.Distance ((back.position - new Vector3 (0, 3, -12)).normalized, -back.forward), 0, 0.001f);
		Assert.True (Shown ("hull"));
		Run ("wait 410");
		Assert.Contains ("level: end", output.ToString ());
	}

	[Fact]
	public void SolarPastTheLastAgeTriggersDeath () {
		Run ("");
		// Zero fuel lets solar be accepted, and the year of age it adds takes the pilot past the
		// last age; the ambient volume drops to 0.
		Terminal.fuel = 0;
		Terminal.age = 50;
		Run ("type solar", "Return", "wait 3");
		Assert.Contains ("anim blackStuff: death", output.ToString ());
		Assert.True (Get<Camera> ("deathCam").enabled);
		Assert.Equal (0, ambienSound.volume);
	}

	[Fact]
	public void EndSceneAsksBeforeQuitting () {
		// Loads the end scene directly. Return alone does nothing there, Escape opens the quit
		// camera, w closes it again, and Escape followed by Return quits.
		FrameDriver.Load ("end");
		Run ("Return");
		Assert.False (FrameDriver.quit);
		Run ("Escape");
		Assert.True (Get<Camera> ("quitCam").enabled);
		Run ("w");
		Assert.False (Get<Camera> ("quitCam").enabled);
		Run ("Escape", "Return");
		Assert.True (FrameDriver.quit);
	}

	[Fact]
	public void QuitPromptInTheGameGoesBackToTheStart () {
		Warp ("445566");
		// In the game, Escape followed by Return restarts the run instead of killing the pilot.
		// The game level loads a second time, the log is back to a single entry, typing mode is
		// on, and fuel is back to 50 although the warp spent some.
		Run ("Escape", "Return", "show", "");
		Assert.DoesNotContain ("camera deathCam", output.ToString ());
		Assert.Equal (2, Regex.Matches (output.ToString (), "level: game").Count);
		Assert.Single (typeLog.logEntries);
		Assert.True (typing.typeMode);
		Assert.Equal (50, Terminal.fuel);
	}

	[Fact]
	public void AtmosphereFadesAwayFromTheDayLightAndCommandsShowWhileTyping () {
		Run ("");
		Assert.Equal (0.5f, Get<Renderer> ("atmosphere").material.GetColor ("_TintColor").a);
		Assert.True (Shown ("commands"));
		Run ("Space", "hold UpArrow 101");
		// After a 101-step flight the tint alpha follows 0.5 * (size - 10) / size; for a size of
		// 20 that is 0.25. With the terminal closed, the commands are hidden.
		Assert.Equal (0.5f * (planetGen.sizePlanet - 10) / planetGen.sizePlanet, Get<Renderer> ("atmosphere").material.GetColor ("_TintColor").a, 3);
		Assert.False (Shown ("commands"));
		FrameDriver.Load ("end");
		Run ("");
		// In the end scene the sky texture is scaled and offset by half in y, and its forward axis
		// matches the main camera's up.
		Material sky = Get<Renderer> ("endAtm").material;
		Assert.Equal (0.5f, sky.mainTextureScale.y);
		Assert.Equal (0.5f, sky.mainTextureOffset.y);
		Assert.Equal (Camera.main.transform.up, Find ("endAtm").forward);
	}
}
