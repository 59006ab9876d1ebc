// Stand-in for the Unity engine (not Unity): the scene, the frame loop, messages and coroutines, run by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene, pending;
		public static bool quit;
		static List<(IEnumerator run, float at)> coroutines = new List<(IEnumerator, float)>();

		// Unloads the scene's objects and has the host's builder for name make the next one; statics stay.
		public static void Load(string name) {
			objects.Clear();
			coroutines.Clear();
			scene = name;
			pending = null;
			scenes[name]();
		}

		// One frame: Start on new behaviours of active objects, Update on each, the coroutines, then a pending LoadLevel.
		public static void Frame() {
			Time.deltaTime = 1 / 60f;
			Time.time += Time.deltaTime;
			var fresh = Live().Where(c => !c.started).ToList();
			foreach (var c in fresh) {
				c.started = true;
				if (c is AudioSource a && a.playOnAwake)
					a.Play();
			}
			foreach (var c in fresh)
				Send(c, "Start");
			foreach (var c in Live())
				if (c.started && c.gameObject.active)
					Send(c, "Update");
			foreach (var co in coroutines.ToList())
				if (co.at <= Time.time) {
					coroutines.Remove(co);
					Step(co.run);
				}
			Input.EndFrame();
			if (pending != null)
				Load(pending);
		}

		// a meets other: OnTriggerEnter on each behaviour of a; an IEnumerator it returns runs as a coroutine.
		public static void Meet(GameObject a, Collider other) {
			foreach (var b in a.GetComponents<MonoBehaviour>())
				if (Send(b, "OnTriggerEnter", other) is IEnumerator run)
					Step(run);
		}

		public static void Focus(bool focus) {
			foreach (var c in Live())
				Send(c, "OnApplicationFocus", focus);
		}

		static List<Component> Live() => objects.Where(o => o.active).SelectMany(o => o.components).ToList();

		static object Send(Component c, string message, params object[] args) =>
			c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, args);

		static void Step(IEnumerator run) {
			if (run.MoveNext())
				coroutines.Add((run, Time.time + (run.Current is WaitForSeconds w ? w.seconds : 0)));
		}
	}
}
