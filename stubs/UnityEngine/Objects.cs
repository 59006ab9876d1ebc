// Stand-in for the Unity engine (not Unity): objects, components and the placeholder assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Puts a copy of a GameObject into the current scene.
		public static Object Instantiate(Object original) {
			var o = (GameObject)original;
			var copy = new GameObject(o.name) { tag = o.tag };
			copy.transform.position = o.transform.position;
			foreach (var c in o.components.Where(c => !(c is Transform)))
				copy.Add(c.Copy());
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj) {
			Engine.objects.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		// Like Unity's, a new GameObject is in the current scene.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		// Finds "a" or "a/b" (b a child of a) among the scene's active objects.
		public static GameObject Find(string path) {
			GameObject found = null;
			foreach (var part in path.Split('/')) {
				var parent = found?.transform;
				found = Engine.objects.FirstOrDefault(o => o.active && o.name == part && (parent == null || o.transform.parent == parent));
				if (found == null)
					return null;
			}
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Camera camera => gameObject.GetComponent<Camera>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();

		internal Component Copy() {
			var c = (Component)MemberwiseClone();
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {}

	// No rotation and no parent offset are modelled.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		public Vector3 localPosition { get => position; set => position = value; }
		public void Translate(Vector3 translation) => position = position + translation;
		public Vector3 TransformDirection(Vector3 direction) => direction;
	}

	public class Collider : Component {}

	// The ground is a flat floor at the height where the object started; Move stops there.
	public class CharacterController : Collider {
		float? ground;
		public bool isGrounded;

		public void Move(Vector3 motion) {
			ground ??= transform.position.y;
			var p = transform.position + motion;
			isGrounded = p.y <= ground;
			if (isGrounded)
				p.y = ground.Value;
			transform.position = p;
		}
	}

	// Nothing is heard.
	public class AudioSource : Component {
		public bool playOnAwake, isPlaying;
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}

	public class TextMesh : Component {
		public string text;
		public int fontSize;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {}
	public class GUISkin : Object {}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The art is missing: a texture path gives a blank Texture, any other a blank GameObject, out of the
	// scene, with a Collider and a Renderer; the host's prefab hook adds what that prefab carries beyond that.
	public static class Resources {
		public static Action<string, GameObject> prefab;

		public static Object Load(string path) {
			var name = path.Substring(path.LastIndexOf('/') + 1);
			if (path.StartsWith("texture/"))
				return new Texture { name = name };
			var g = new GameObject(name);
			Engine.objects.Remove(g);
			g.AddComponent<Collider>();
			g.AddComponent<Renderer>();
			prefab?.Invoke(path, g);
			return g;
		}
	}
}
