// A stand-in for the engine's application, input, time and log (not the engine), and its frame
// driver: the engine's loop, run one frame a call by the program that hosts the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode {
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		Space, Return, KeypadEnter, Escape, Backspace, LeftArrow, RightArrow, UpArrow, DownArrow,
		Question, Comma, Slash, Semicolon, Period, F12, Mouse0
	}

	public enum RuntimePlatform {
		LinuxPlayer, OSXWebPlayer, WindowsWebPlayer
	}

	public static class Input {
		static HashSet<KeyCode> down = new HashSet<KeyCode> (), held = new HashSet<KeyCode> ();
		static float mouseX, mouseY;

		internal static void Set (IEnumerable<KeyCode> keysDown, IEnumerable<KeyCode> keysHeld, float axisX, float axisY) {
			down = new HashSet<KeyCode> (keysDown);
			held = new HashSet<KeyCode> (keysHeld.Concat (down));
			mouseX = axisX;
			mouseY = axisY;
		}

		/// <summary>The engine's key names: "a" to "z", "left", "right".</summary>
		static KeyCode Named (string name) => name == "left" ? KeyCode.LeftArrow : name == "right" ? KeyCode.RightArrow : Enum.Parse<KeyCode> (name, true);

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetKeyDown (string name) => down.Contains (Named (name));
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKey (string name) => held.Contains (Named (name));
		public static bool anyKeyDown => down.Count > 0;
		public static bool GetMouseButton (int button) => held.Contains (KeyCode.Mouse0 + button);
		public static bool GetButtonDown (string buttonName) => buttonName == "Jump" && down.Contains (KeyCode.Space);
		public static float GetAxis (string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
	}

	public static class Time {
		public static float deltaTime => FrameDriver.deltaTime;
		public static float timeSinceLevelLoad => FrameDriver.frameCount * FrameDriver.deltaTime;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message == null ? "Null" : message.ToString ());
	}

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel (int index) => LoadLevel (FrameDriver.levels[index]);
		/// <summary>The level loads at the end of this frame.</summary>
		public static void LoadLevel (string name) => FrameDriver.levelToLoad = name;
		public static void Quit () => FrameDriver.quit = true;
		/// <summary>No renderer here: it prints the file it would write and the size factor.</summary>
		public static void CaptureScreenshot (string filename, int superSize) => Console.WriteLine ("screenshot: " + filename + " x" + superSize);
	}

	/// <summary>
	/// The engine's loop. A frame sets the keys and axes, calls Awake and Start once for new scripts,
	/// FixedUpdate, Update and LateUpdate on each enabled script in creation order, plays the
	/// animator triggers set last frame, steps the coroutines and the audio, then loads a level if one
	/// was asked for. A script's exception is printed and the frame goes on.
	/// </summary>
	public static class FrameDriver {
		public const float deltaTime = 0.02f;
		/// <summary>The levels by index, and the host's builder for a level's objects.</summary>
		public static string[] levels = new string[0];
		public static Action<string> buildLevel;
		public static bool quit;
		internal static int frameCount;
		internal static string levelToLoad;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Component> components = new List<Component> ();
		internal static readonly List<IEnumerator> coroutines = new List<IEnumerator> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>Drops the scene's objects, builds the named level and begins its scripts.</summary>
		public static void Load (string name) {
			objects.Clear ();
			components.Clear ();
			coroutines.Clear ();
			frameCount = 0;
			levelToLoad = null;
			Console.WriteLine ("level: " + name);
			buildLevel (name);
			Begin ();
		}

		/// <summary>Awake and Start, once, for the scripts not yet begun: a level's first picture comes after them.</summary>
		static void Begin () {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().Where (s => !s.awoken).ToList ()) {
				script.awoken = true;
				Call (script, "Awake");
			}
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().Where (s => !s.started && s.enabled).ToList ()) {
				script.started = true;
				Call (script, "Start");
			}
		}

		public static void Frame (IEnumerable<KeyCode> keysDown, IEnumerable<KeyCode> keysHeld, float mouseX = 0, float mouseY = 0) {
			Input.Set (keysDown, keysHeld, mouseX, mouseY);
			frameCount++;
			foreach (Animator animator in components.OfType<Animator> ().ToList ())
				animator.NextFrame ();
			Begin ();
			foreach (string message in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
					if (script.enabled && script.started)
						Call (script, message);
			foreach (Animator animator in components.OfType<Animator> ().ToList ())
				animator.Play ();
			foreach (IEnumerator routine in coroutines.ToList ())
				if (!routine.MoveNext ())
					coroutines.Remove (routine);
			foreach (AudioSource source in components.OfType<AudioSource> ())
				source.Step (deltaTime);
			if (levelToLoad != null)
				Load (levelToLoad);
		}

		internal static void Call (object script, string methodName) {
			Type type = script.GetType ();
			if (!methods.TryGetValue ((type, methodName), out MethodInfo method))
				methods[(type, methodName)] = method = type.GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				method?.Invoke (script, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + methodName);
			}
		}
	}
}
