using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the game (the scripts' statics as a new run has them, seed 7)
/// and plays lines as a player types them into the example. A script's exception fails the test.
/// </summary>
public abstract class Play : IDisposable {
	protected readonly StringWriter output = new StringWriter ();

	protected Play () {
		Console.SetOut (output);
		typing.warpCoord = typing.entryLog = typing.hideAllTexts = false;
		warpFov.disembarked = warpFov.fovBoost = false;
		warpFov.currentScenery = null;
		animEvents.sceneryText = "";
		planetGen.initiateRegen = false;
		planetGen.coordinates = warpCoordPrompt.nextCoord = Vector3.zero;
		planetGen.seed = 7;
		shipMovement.hovering = true;
		ambienSound.volume = 0;
		typeLog.logEntries.Clear ();
		Program.Start ();
	}

	public void Dispose () => Assert.DoesNotContain ("Exception", output.ToString ());

	protected static void Run (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	/// <summary>Closes the terminal, flies that many frames, lands, opens it again and disembarks.</summary>
	protected static void Disembark (int flight) => Run ("Space", "hold UpArrow " + flight, "DownArrow", "Space", "type disembark", "Return", "wait 3");

	protected static void Warp (string code) => Run ("type warp", "Return", "type " + code, "", "Return", "wait 40", "Space");

	protected static T Get<T> (string name) where T : Component => GameObject.Find (name).GetComponent<T> ();

	protected static string Text (string name) => Get<TextMesh> (name).text;

	protected static bool Shown (string name) => Get<Renderer> (name).enabled;

	protected static typing Terminal => Get<typing> ("typingText");

	protected static ambienSound Music => Get<ambienSound> ("Main Camera");

	protected static Transform Find (string name) => GameObject.Find (name).transform;
}
