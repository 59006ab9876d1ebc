// Stand-in for the Unity engine (not Unity): math, time, input, screen, camera, picking, saved settings and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Rect {
		float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180;
		public static float Tan(float f) => (float)Math.Tan(f);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Stationary }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// What the host set for the current frame: a press, a release and a key last one frame, touches stay.
	public static class Input {
		public static bool press, release;
		public static KeyCode? key;
		public static string pointer;
		public static List<Touch> fingers = new List<Touch>();
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) => button == 0 && press;
		public static bool GetMouseButtonUp(int button) => button == 0 && release;
		/// <summary>
		/// GetKey is true only on the frame the host sets the key, the same as GetKeyDown, unlike
		/// Unity, where GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) => key == k;
		public static bool GetKeyDown(KeyCode k) => key == k;
		/// <summary>
		/// Any axis reads 0 in this stub, unlike Unity, which reports the axis's current value.
		/// </summary>
		public static float GetAxis(string axis) => 0;
		public static int touchCount => fingers.Count;
		public static Touch GetTouch(int i) => fingers[i];
		public static Touch[] touches => fingers.ToArray();

		internal static void EndFrame() {
			press = release = false;
			key = null;
			fingers = fingers.Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1280 by 720 here, unlike Unity, where it is the display's size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public struct Ray {}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Camera : Component {
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;
		public Ray ScreenPointToRay(Vector3 position) => new Ray();
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
	}

	// No geometry: the ray hits the object the host points at by name, while it is in the scene, active and has a Collider.
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { collider = Engine.objects.FirstOrDefault(o => o.active && o.name == Input.pointer)?.GetComponent<Collider>() };
			return hit.collider != null;
		}
	}

	// Kept as key=value lines in a small file, so they last from one start to the next.
	public static class PlayerPrefs {
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key) => Read().TryGetValue(key, out var v) ? v : 0;

		public static void SetInt(string key, int value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void Quit() => Engine.quit = true;
		/// <summary>
		/// OpenURL only prints the address in this stub, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}
}
