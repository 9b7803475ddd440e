// The start: it does the engine's part and no more. It builds the game's two scenes from the
// game's own scripts, their fields set as the scene files would, and runs one frame for each line
// typed (see README.md), printing what the player sees.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// All state lives in FrameDriver and the game's static fields; Program keeps none of its own
/// beyond the empty key array.
/// </summary>
public static class Program {
	/// <summary>
	/// One empty key list serves every frame with no keys down or held; Input copies it into its
	/// own set, so nothing writes to it.
	/// </summary>
	static readonly KeyCode[] none = new KeyCode[0];

	public static void Main () {
		Start ();
		string line;
		// Quit is checked before each read, so once a script calls Application.Quit the next line
		// is never read; end of input, where ReadLine gives null, also stops the loop.
		while (!FrameDriver.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("not understood: " + line);
			}
		}
	}

	/// <summary>Loads level 0, as the engine does when the game starts.</summary>
	public static void Start () {
		// Start can run again: it clears quit and rebuilds the level table, whose order gives the
		// indices that Application.LoadLevel(int) uses, 0 for game and 1 for end.
		FrameDriver.quit = false;
		FrameDriver.levels = new[] { "game", "end" };
		// Any name but end builds the game scene.
		FrameDriver.buildLevel = name => { if (name == "end") BuildEnd (); else BuildGame (); };
		// Load builds the scene and runs Awake and Start before any input frame, so the first
		// typed line already meets started scripts.
		FrameDriver.Load ("game");
	}

	/// <summary>Runs one input line: keys for one frame, or type, wait, hold, show, # comment.</summary>
	public static void Run (string line) {
		// Splitting drops repeated spaces, so a blank or all-space line gives no words and runs
		// one empty frame; a line starting with # runs none.
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			Frame (none);
		} else if (words[0].StartsWith ("#")) {
		} else if (words[0] == "show") {
			// The name is the trimmed line after its first five characters, inner spaces kept, so
			// show Main Camera finds the object named Main Camera; show alone lists the whole
			// scene.
			Show (words.Length > 1 ? line.Trim ().Substring (5) : null);
		} else if (words[0] == "wait") {
			// A count of 0 or less runs no frame.
			for (int i = int.Parse (words[1]); i > 0; i--)
				Frame (none);
		} else if (words[0] == "type") {
			// Each character is its own frame with that key pressed alone: type warp runs four
			// frames, W, A, R and P. A space becomes Space and a digit becomes its Alpha key
			// through Key.
			foreach (char c in line.Trim ().Substring (5))
				Frame (new[] { Key (c.ToString ()) });
		} else if (words[0] == "hold") {
			// hold K N gives GetKeyDown on the first frame only and GetKey on all N: hold UpArrow
			// 3 is down and held, then held, then held.
			KeyCode key = Key (words[1]);
			for (int i = 0; i < int.Parse (words[2]); i++)
				Frame (i == 0 ? new[] { key } : none, new[] { key });
		} else {
			// Any other line is one frame: words with = set the mouse axes, and the rest are keys
			// down for this frame only, which Input also counts as held.
			float x = 0, y = 0;
			foreach (string axis in words.Where (w => w.Contains ('='))) {
				float value = float.Parse (axis.Substring (axis.IndexOf ('=') + 1), CultureInfo.InvariantCulture);
				// A word starting mousex, in any case, sets X, and every other word with = sets Y:
				// left mousey=0.5 presses LeftArrow with a Y axis of 0.5. The number takes a dot
				// as its decimal point whatever the machine's culture.
				if (axis.StartsWith ("mousex", StringComparison.OrdinalIgnoreCase)) x = value; else y = value;
			}
			Frame (words.Where (w => !w.Contains ('=')).Select (Key).ToArray (), none, x, y);
		}
	}

	/// <summary>
	/// Once a frame has asked to quit, the line's remaining frames are skipped, such as the rest of
	/// a wait.
	/// </summary>
	static void Frame (KeyCode[] down, KeyCode[] held = null, float mouseX = 0, float mouseY = 0) {
		if (!FrameDriver.quit)
			FrameDriver.Frame (down, held ?? none, mouseX, mouseY);
	}

	/// <summary>
	/// Space, period and question mark are mapped by hand because their characters are not enum
	/// names. A name starting with a digit gets Alpha in front (5 gives Alpha5), and the rest parse
	/// ignoring case, so return gives Return.
	/// </summary>
	static KeyCode Key (string name) {
		if (name == " ") return KeyCode.Space;
		if (name == ".") return KeyCode.Period;
		if (name == "?") return KeyCode.Question;
		return Enum.Parse<KeyCode> (char.IsDigit (name[0]) ? "Alpha" + name : name, true);
	}

	/// <summary>
	/// Drops rich-text tags and shows line breaks as " / ": the commands text reads available
	/// commands: disembark - warp - radio.
	/// </summary>
	static string Visible (string text) => Regex.Replace (text ?? string.Empty, "<[^>]*>", string.Empty).Replace ("\n", " / ");

	static void Show (string name) {
		if (name != null) {
			// Find gives one object of that name; the game scene has two named cameraPoint, so
			// show cameraPoint reaches only one of them.
			GameObject o = GameObject.Find (name);
			if (o == null) {
				Console.WriteLine (name + ": not in this scene");
				return;
			}
			Transform t = o.transform;
			Console.WriteLine (name + ": position " + t.position + ", rotation " + t.rotation.eulerAngles + ", scale " + t.localScale);
			Renderer r = o.GetComponent<Renderer> ();
			// A text or tint whose renderer is off is still printed, marked hidden.
			string hidden = r != null && !r.enabled ? " (hidden)" : "";
			if (o.GetComponent<TextMesh> () != null) Console.WriteLine ("  text: " + Visible (o.GetComponent<TextMesh> ().text) + hidden);
			if (r is SpriteRenderer sprite) Console.WriteLine ("  colour: " + sprite.color);
			// The stub material reports only colours already set, so tint appears once a script
			// has set _TintColor.
			if (r != null && r.material.HasProperty ("_TintColor")) Console.WriteLine ("  tint: " + r.material.GetColor ("_TintColor") + hidden);
			Camera c = o.GetComponent<Camera> ();
			if (c != null) Console.WriteLine ("  field of view: " + c.fieldOfView + (c.enabled ? "" : " (off)"));
			return;
		}
		// Without a name, only what shows is listed: enabled cameras, texts whose renderer is on
		// and whose visible text is not blank, then each music script's state.
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera> ().Where (c => c.enabled))
			Console.WriteLine ("camera " + c.name + ": field of view " + c.fieldOfView);
		// The renderer is read for every text, so each TextMesh put in a scene needs one, as Text
		// gives it.
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh> ().Where (t => t.renderer.enabled && Visible (t.text).Trim () != ""))
			Console.WriteLine (t.name + ": " + Visible (t.text));
		foreach (ambienSound music in UnityEngine.Object.FindObjectsOfType<ambienSound> ()) {
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "music: {0} + {1}, volume {2:F2}, pitch {3}", music.audio.clip, music.sourcePlanet2.clip, music.audio.volume, music.audio.pitch));
			Console.WriteLine ("radio: " + music.sourceTransmissions.clip + (music.sourceTransmissions.isPlaying ? ", playing" : ", off"));
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, and are
	/// world coordinates when parent is null.
	/// </summary>
	static GameObject Add (string name, Transform parent, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	/// <summary>
	/// Each text stands 2 units ahead of its parent on z, at height y. The renderer is added first
	/// so that Show and bounds find it. At character size 0.3 and the stub's width of 0.1, no fuel
	/// left, 12 characters, measures 0.36 wide before scale.
	/// </summary>
	static Transform Text (string name, Transform parent, float y, string text) {
		GameObject o = Add (name, parent, 0, y, 2);
		o.AddComponent<MeshRenderer> ();
		o.AddComponent<TextMesh> ().text = text;
		o.GetComponent<TextMesh> ().characterSize = 0.3f;
		return o.transform;
	}

	/// <summary>Level 0: the ship on a planet, its camera, terminal texts and the planet's place.</summary>
	public static void BuildGame () {
		// The tag lets Camera.main find this camera; the death and quit cameras stay untagged, so
		// they never take that role.
		GameObject cam = Add ("Main Camera", null, 0, 2, -8);
		cam.tag = "MainCamera";
		Transform view = cam.transform;
		// The terminal texts are children of the camera, so they move with the view.
		Transform typingText = Text ("typingText", view, 0, "");
		Transform warpText = Text ("warpPrompt", view, 0.2f, "");
		Transform warpHelp = Text ("warpHelp", view, 0.4f, "type the six digits of the coordinates");
		Transform warpValidation = Text ("warpValidation", view, 0.4f, "press enter to warp");
		Transform warpInvalid = Text ("warpInvalid", view, 0.4f, "invalid coordinates");
		Transform warpAsk = Text ("warpAsk", view, 0.6f, "coordinates:");
		Transform fuelText = Text ("fuel", view, -0.6f, "IIIIIIIIII  fuel");
		Transform noFuelText = Text ("noFuel", view, -0.4f, "no fuel left");
		Transform commands = Text ("commands", view, -0.2f, "<color=silver>available commands: </color>disembark<color=silver> - </color>warp<color=silver> - </color>radio");
		Transform logText = Text ("log", view, 0.4f, "");
		Transform logQuestion = Text ("logQuestion", view, 0.6f, "write in this planet's log? yes / no");
		Transform sceneryText = Text ("sceneryText", view, 0.4f, "");
		GameObject indicator = Add ("distanceIndicator", view, 1, 1, 3);
		GameObject circle = Add ("circle", indicator.transform, 0, 0, 0);
		circle.AddComponent<MeshRenderer> ();
		GameObject line = Add ("line", indicator.transform, 0, 0, 0);
		GameObject target = Add ("target", indicator.transform, 0, 0, 0);

		GameObject blackStuff = Add ("blackStuff", view, 0, 0, 1);
		GameObject ship = Add ("ship", null, 0, 0, 0);
		GameObject shipVisu = Add ("shipVisu", ship.transform, 0, 0, 0);
		GameObject model = Add ("model", ship.transform, 0, 0, 0);
		model.AddComponent<MeshRenderer> ();
		Add ("hull", model.transform, 0, 0, 0).AddComponent<MeshRenderer> ();
		// The anchor sits at (0, 2, -8) from the ship at the origin, the camera's own start, so
		// camera and anchor coincide when the level begins.
		Transform shipPoint = Add ("cameraPoint", ship.transform, 0, 1, 1).transform;
		Transform anchor = Add ("anchor", ship.transform, 0, 2, -8).transform;
		GameObject death = Add ("deathCam", null, 0, 3, -12);
		GameObject fade = Add ("fade", death.transform, 0, 0, 1);
		GameObject quitCam = Add ("quitCam", null, 0, 0, 0);
		GameObject planet = Add ("planet", null, 0, -100, 0);
		GameObject planetTarget = Add ("planetTarget", null, 0, -1000, 0);
		// The mast's collider is a child tagged scenery with a cameraPoint child, the layout
		// scenery expects; it starts 15 units ahead of the ship.
		GameObject place = Add ("radioMast", null, 0, 0, 15);
		GameObject placeCollider = Add ("radioMastCollider", place.transform, 0, 0, 0);
		placeCollider.tag = "scenery";
		Transform placePoint = Add ("cameraPoint", placeCollider.transform, 0, 2, -4).transform;
		GameObject atmosphereLayer = Add ("atmosphere", null, 0, 10, 0);
		GameObject dayLight = Add ("dayLight", null, 0, 0, 0);
		GameObject cloudLayer = Add ("clouds", null, 0, 12, 0);

		// Components join FrameDriver's list in the order they are added here, and Awake, Start
		// and each update run in that order. Moving these lines changes which script sees
		// another's change first within a frame.
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ().volume = 0;
		warpFov fov = cam.AddComponent<warpFov> ();
		fov.spaceShip = ship.transform;
		fov.blackStuff = blackStuff.transform;
		fov.warpCoordIndic = circle.transform;
		fov.commandsIndic = commands;
		fov.fuelIndic = fuelText;
		cam.AddComponent<lookAt> ().target = ship.transform;
		cameraAnchor follow = cam.AddComponent<cameraAnchor> ();
		follow.anchor = anchor;
		follow.spaceShipMove = ship.transform;
		cam.AddComponent<ambienSound> ();

		typing terminal = typingText.gameObject.AddComponent<typing> ();
		terminal.shipMove = ship.transform;
		terminal.shipVisu = shipVisu.transform;
		terminal.blackStuff = blackStuff.transform;
		terminal.warpText1 = warpText;
		terminal.noFuelText = noFuelText;
		terminal.textFuel = fuelText;
		warpCoordPrompt prompt = warpText.gameObject.AddComponent<warpCoordPrompt> ();
		prompt.warpTextHelp = warpHelp;
		prompt.warpTextValidation = warpValidation;
		prompt.warpTextInvalid = warpInvalid;
		prompt.warpTextAsk = warpAsk;
		prompt.textFuel = fuelText;
		prompt.typingText = typingText;
		prompt.spaceShipAnim = ship.transform;
		commands.gameObject.AddComponent<commandList> ();
		typeLog log = logText.gameObject.AddComponent<typeLog> ();
		log.blackStuff = blackStuff.transform;
		log.wannaWrite = logQuestion;
		distanceIndicator distance = indicator.AddComponent<distanceIndicator> ();
		distance.lineDirection = line.AddComponent<LineRenderer> ();
		distance.cible = target.transform;

		// Each trigger's animation sends the named method to blackStuff's own scripts, which is
		// why animEvents goes on the same object. A trigger set in one frame plays in the next, so
		// SetTrigger("death") leads to end a frame later.
		Animator blackAnimator = blackStuff.AddComponent<Animator> ();
		blackAnimator.events["closeToReopen"] = "reGenPlanet";
		blackAnimator.events["closeToScenery"] = "switchScenery";
		blackAnimator.events["closeToSceneryInteraction"] = "interaction";
		blackAnimator.events["close"] = "displayLog";
		blackAnimator.events["solar"] = "displayLog";
		blackAnimator.events["open"] = "displayText";
		blackAnimator.events["death"] = "end";
		animEvents events = blackStuff.AddComponent<animEvents> ();
		events.cam = view;
		events.spaceShip = ship.transform;
		events.commandsText = commands;
		events.log = logText;
		events.wannalog = logQuestion;
		events.sceneryTextMesh = sceneryText;
		events.deathCam = death.transform;

		// The ship's animator has no events, so its triggers are only printed.
		ship.AddComponent<Animator> ();
		ship.AddComponent<spaceShip> ();
		ship.AddComponent<shipMovement> ();
		ship.AddComponent<cameraRotate> ();
		shipVisu.AddComponent<SphereCollider> ().radius = 5;
		shipPoint.gameObject.AddComponent<cameraPoint> ();

		death.AddComponent<Camera> ();
		death.AddComponent<deathCam> ().spaceShipModel = model.transform;
		fade.AddComponent<SpriteRenderer> ();
		fade.AddComponent<BoxCollider> ();
		quitCam.AddComponent<Camera> ();
		quitCam.AddComponent<wannaquit_tomenu> ();

		planet.AddComponent<MeshRenderer> ();
		planet.AddComponent<planetGen> ();
		planet.AddComponent<ScriptPol> ().newTransform = planetTarget.transform;
		scenery mast = place.AddComponent<scenery> ();
		mast.sceneName = "an old radio mast";
		mast.interaction = "climb";
		mast.interactionText = "From the top of the mast the sky is full of ships.";
		placeCollider.AddComponent<SphereCollider> ();
		placePoint.gameObject.AddComponent<cameraPoint> ();

		atmosphereLayer.AddComponent<MeshRenderer> ();
		atmosphere air = atmosphereLayer.AddComponent<atmosphere> ();
		air.spaceShipBody = ship.transform;
		air.dayLight = dayLight.transform;
		cloudLayer.AddComponent<clouds> ().atmosphere = atmosphereLayer.transform;
	}

	/// <summary>The end scene: the sky over the pilot, and the quit prompt.</summary>
	public static void BuildEnd () {
		// The end scene has its own tagged camera, so Camera.main still finds one after the level
		// changes; its quit camera takes wannaquit, not the game's wannaquit_tomenu.
		GameObject cam = Add ("Main Camera", null, 0, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		GameObject sky = Add ("endAtm", null, 0, 10, 0);
		sky.AddComponent<MeshRenderer> ();
		sky.AddComponent<endAtm> ();
		GameObject quitCam = Add ("quitCam", null, 0, 0, 0);
		quitCam.AddComponent<Camera> ();
		quitCam.AddComponent<wannaquit> ();
	}
}
