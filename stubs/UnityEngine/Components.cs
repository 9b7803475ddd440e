// A stand-in for the engine's renderers, texts, cameras, colliders, animator and audio (not the
// engine): there is no renderer or sound card here, so each keeps the state the game sets and reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public class Material {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Vector2 mainTextureScale = new Vector2 (1, 1);
		public Vector2 mainTextureOffset = new Vector2 (0, 0);
		public void SetColor (string propertyName, Color color) => colors[propertyName] = color;
		public Color GetColor (string propertyName) => colors.TryGetValue (propertyName, out Color c) ? c : Color.white;
		public bool HasProperty (string propertyName) => colors.ContainsKey (propertyName);
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material shared;
		public Material material => shared ??= new Material ();

		/// <summary>A text's bounds (the game measures only texts): they grow with the visible
		/// characters of its longest line, its character size and its scale.</summary>
		public Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				TextMesh text = GetComponent<TextMesh> ();
				string[] lines = Regex.Replace (text.text, "<[^>]*>", string.Empty).Split ('\n');
				float size = text.characterSize * TextMesh.characterWidth;
				return new Bounds (transform.position, new Vector3 (lines.Max (l => l.Length) * size * scale.x, lines.Length * size * 2 * scale.y, 0));
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer {
		readonly Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition (int index) => positions[index];
	}

	public class TextMesh : Component {
		/// <summary>Width of one character at character size 1.</summary>
		public const float characterWidth = 0.1f;
		public string text = string.Empty;
		public float characterSize = 1;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => FrameDriver.components.OfType<Camera> ().FirstOrDefault (c => c.enabled && c.tag == "MainCamera");
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider {
	}

	public static class Physics {
		/// <summary>The enabled colliders whose position lies within radius of position.</summary>
		public static Collider[] OverlapSphere (Vector3 position, float radius) =>
			FrameDriver.components.OfType<Collider> ().Where (c => c.enabled && Vector3.Distance (c.transform.position, position) <= radius).ToArray ();
	}

	public class Animator : Behaviour {
		/// <summary>The scene's animator data: the animation event (a method of this object's
		/// scripts) that each trigger's animation calls.</summary>
		public readonly Dictionary<string, string> events = new Dictionary<string, string> ();
		HashSet<string> pending = new HashSet<string> (), setThisFrame = new HashSet<string> (), setLastFrame = new HashSet<string> ();
		List<string> playing = new List<string> ();

		/// <summary>The trigger plays on the next frame. One set again on each frame stays in its
		/// state and does not play again, as a state with no way out.</summary>
		public void SetTrigger (string name) {
			if (!setLastFrame.Contains (name))
				pending.Add (name);
			setThisFrame.Add (name);
		}

		internal void NextFrame () {
			playing = pending.ToList ();
			pending = new HashSet<string> ();
			setLastFrame = setThisFrame;
			setThisFrame = new HashSet<string> ();
		}

		internal void Play () {
			foreach (string trigger in playing) {
				Console.WriteLine ("anim " + name + ": " + trigger);
				if (events.TryGetValue (trigger, out string method))
					gameObject.SendMessage (method);
			}
			playing.Clear ();
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1, pan;
		bool playing;
		float time;

		public void Play () {
			playing = clip != null;
			time = 0;
		}

		public void Stop () => playing = false;

		/// <summary>True until the clip's length has played, or while it loops.</summary>
		public bool isPlaying => playing && (loop || time < clip.length);

		internal void Step (float deltaTime) => time += deltaTime;
	}

	public static class Resources {
		/// <summary>Reads Resources/path.wav beside the running program; null where there is none.</summary>
		public static Object Load (string path, Type systemTypeInstance) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists (file))
				return null;
			// A plain WAV header: the bytes a second at 28, the data's size at 40.
			byte[] wav = File.ReadAllBytes (file);
			return new AudioClip { name = Path.GetFileName (path), length = (float)BitConverter.ToInt32 (wav, 40) / BitConverter.ToInt32 (wav, 28) };
		}
	}
}
