// A stand-in for the engine's objects (not the engine): game objects, components, behaviours and a
// transform with a real parent hierarchy; only the members the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		public override string ToString () => name;
		/// <summary>The objects of type T in the scene, in creation order.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component => FrameDriver.components.OfType<T> ().ToArray ();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform { get; }

		/// <summary>Creates the object in the scene that is loaded.</summary>
		public GameObject (string name) {
			this.name = name;
			FrameDriver.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			// As the engine's serializer does, a script's public strings start empty, not null.
			if (component is MonoBehaviour)
				foreach (FieldInfo field in typeof (T).GetFields ().Where (f => f.FieldType == typeof (string) && !f.IsStatic && f.GetValue (component) == null))
					field.SetValue (component, string.Empty);
			components.Add (component);
			FrameDriver.components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

		/// <summary>Searches this object first, then its children, depth first.</summary>
		public T GetComponentInChildren<T> () where T : Component {
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public static GameObject Find (string name) => FrameDriver.objects.FirstOrDefault (o => o.name == name);

		/// <summary>Calls the method of that name on each script of this object that has one.</summary>
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				FrameDriver.Call (script, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Renderer renderer => GetComponent<Renderer> ();
		public Camera camera => GetComponent<Camera> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () where T : Component => gameObject.GetComponentInChildren<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		/// <summary>Runs the routine to its first yield now; the frame driver goes on with it at each frame's end.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				FrameDriver.coroutines.Add (routine);
		}
	}

	public class WaitForEndOfFrame {
	}

	public class Transform : Component {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the local position, rotation and scale.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		public Transform Find (string name) => children.FirstOrDefault (c => c.name == name);
		public Transform FindChild (string name) => Find (name);

		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale);

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale (parent.lossyScale, localPosition);
			set {
				if (parent == null) {
					localPosition = value;
				} else {
					Vector3 local = Quaternion.Inverse (parent.rotation) * (value - parent.position);
					Vector3 scale = parent.lossyScale;
					localPosition = new Vector3 (local.x / scale.x, local.y / scale.y, local.z / scale.z);
				}
			}
		}

		public Vector3 localEulerAngles {
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler (value);
		}

		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Turns the object in its own space.</summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);

		/// <summary>Moves the object along its own axes.</summary>
		public void Translate (Vector3 translation) => position += rotation * translation;

		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
	}
}
