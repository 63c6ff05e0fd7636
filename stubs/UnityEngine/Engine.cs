// Stand-in for Unity's player (Unity can't be had here): the scene load, the lifecycle of the
// components and the frame loop. The example drives it with LoadScene, RunFrame and Quit.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		private static double fixedTime;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Replaces the scene by the one that build makes. After it, Awake then OnEnable run for every
		// active component, with the fields that build set.
		public static void LoadScene(Action build) {
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) destroy(go);
			objects.Clear();
			Time.timeScale = 1f;
			fixedTime = 0;
			Physics.reset();
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			GameObject[] scene = objects.ToArray();
			foreach (GameObject go in scene)
				foreach (Behaviour b in behaviours(go))
					if (go.activeInHierarchy && !b.awoken && !b.isDestroyed) {
						b.awoken = true;
						send(b, "Awake");
					}
			foreach (GameObject go in scene)
				foreach (Behaviour b in behaviours(go))
					if (go.activeInHierarchy && b.enabled && b.awoken && !b.isDestroyed) enable(b);
		}

		// One frame of 1/60 s of scaled time: Start where due, FixedUpdate and physics in steps of
		// fixedDeltaTime, then Update, LateUpdate and OnGUI.
		public static void RunFrame() {
			Input.beginFrame();
			GUI.beginFrame();
			foreach (Behaviour b in liveBehaviours()) start(b);
			// Each frame here advances 1/60 s of game time times timeScale, not real time as in
			// Unity; with the 0.02 s fixed step, FixedUpdate runs 50 times in 60 frames: none in
			// the first frame, then one in the second once 0.0333 s has built up.
			float dt = Time.timeScale / 60f;
			fixedTime += dt;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				dispatch("FixedUpdate");
				Physics.step(Time.fixedDeltaTime);
			}
			Time.deltaTime = dt;
			dispatch("Update");
			dispatch("LateUpdate");
			dispatch("OnGUI");
		}

		public static void Quit() {
			foreach (Behaviour b in liveBehaviours()) send(b, "OnApplicationQuit");
		}

		internal static void register(GameObject go) { objects.Add(go); }

		private static IEnumerable<Behaviour> behaviours(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour) yield return (Behaviour)c;
		}

		internal static List<Component> liveComponents() {
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) list.AddRange(go.components);
			return list;
		}

		private static List<Behaviour> liveBehaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach (Component c in liveComponents())
				if (c is Behaviour && ((Behaviour)c).live) list.Add((Behaviour)c);
			return list;
		}

		private static void dispatch(string method) {
			foreach (Behaviour b in liveBehaviours()) {
				if (!b.live) continue;
				start(b);
				if (b.live) send(b, method);
			}
		}

		private static void start(Behaviour b) {
			if (b.started) return;
			b.started = true;
			send(b, "Start");
		}

		internal static void enable(Behaviour b) {
			if (b.live) return;
			b.live = true;
			send(b, "OnEnable");
		}

		internal static void disable(Behaviour b) {
			if (!b.live) return;
			b.live = false;
			send(b, "OnDisable");
		}

		internal static void awaken(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null) return;
			if (!b.awoken) {
				b.awoken = true;
				send(b, "Awake");
			}
			if (b.enabled && !b.isDestroyed && b.gameObject.activeInHierarchy) enable(b);
		}

		// The object and those below it that follow its activation.
		private static List<GameObject> subtree(GameObject root) {
			List<GameObject> list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform)
					if (child.gameObject.activeSelf) list.Add(child.gameObject);
			return list;
		}

		internal static void activationChanged(GameObject root, bool active) {
			foreach (GameObject go in subtree(root)) {
				if (go.activeInHierarchy != active) continue;
				foreach (Behaviour b in behaviours(go)) {
					if (active) awaken(b); else disable(b);
				}
			}
		}

		/// <summary>
		/// Destruction here takes effect at once, as components are marked and removed before this
		/// returns, whereas Unity's Object.Destroy waits until the end of the current frame.
		/// </summary>
		internal static void destroy(Object obj) {
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is Behaviour) disable((Behaviour)c);
				c.isDestroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy && !loading) {
				go.active = false;
				activationChanged(go, false);
			}
			List<GameObject> all = new List<GameObject> { go };
			for (int i = 0; i < all.Count; i++)
				foreach (Transform child in all[i].transform) all.Add(child.gameObject);
			foreach (GameObject g in all) {
				g.isDestroyed = true;
				foreach (Component c in g.components) c.isDestroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parent != null) go.transform.parent = null;
		}

		// Instantiate's copy of an object with its children and components; map takes each original
		// part to its copy.
		internal static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component part = c.cloneRaw();
				Behaviour b = part as Behaviour;
				if (b != null) b.awoken = b.started = b.live = false;
				copy.attach(part);
				map[c] = part;
			}
			foreach (Transform child in source.transform) cloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Points the copy's references to parts of the original at the copy's own parts.
		internal static void remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object target;
					if (value is Object && map.TryGetValue((Object)value, out target)) {
						f.SetValue(c, target);
					} else if (value is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
						Array copy = (Array)((Array)value).Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object && map.TryGetValue((Object)copy.GetValue(i), out target)) copy.SetValue(target, i);
						f.SetValue(c, copy);
					}
				}
		}

		// Calls the method of that name, public or not, with no argument or with value.
		internal static bool send(Component c, string name, object value = null) {
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != null && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) {
							m = candidate;
							break;
						}
				methods[key] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				// As in Unity: the error is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}
	}
}
