// Stand-in for the Unity 4 player loop (UnityEngine): the scene list, scene loading, prefabs and
// Resources, the lifecycle messages sent by name, coroutines and the frame loop. EngineHost is what
// the host program (host/) and the tests drive; it is not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int buildingAsset;
		static int deferLifecycle;
		static List<Behaviour> pendingAwake = new List<Behaviour>();
		internal static int frame;
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string pendingLevel;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// Game time that one frame lasts before Time.timeScale.
		public const float FrameStep = 0.02f;
		public static bool QuitRequested { get; internal set; }
		// True when the last frame ended by loading a scene, which has not run a frame yet.
		public static bool LevelJustLoaded { get; private set; }
		// Every line the engine prints (Debug.Log, URLs opened, errors), in order.
		public static List<string> Output = new List<string>();
		public static List<string> Errors = new List<string>();
		// The labels OnGUI drew in the last frame.
		public static List<string> GuiLabels = new List<string>();
		public static Action<string> Print = Console.WriteLine;

		// Wipes every object, the frame clock, input, physics settings and the registered scenes and
		// resources, and points PlayerPrefs at the given folder (null: the environment's).
		public static void Reset(string prefsFolder, int seed) {
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			destroyQueue.Clear();
			coroutines.Clear();
			pendingAwake.Clear();
			scenes.Clear();
			resources.Clear();
			keys.Clear();
			Input.Reset();
			deferLifecycle = 0;
			buildingAsset = 0;
			frame = 0;
			pendingLevel = null;
			QuitRequested = false;
			Output.Clear();
			Errors.Clear();
			GuiLabels.Clear();
			Time.time = 0;
			Time.deltaTime = FrameStep;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			RenderSettings.fogEndDistance = 300;
			Application.loadedLevelName = string.Empty;
			Application.platform = Application.DesktopPlatform();
			Random.rng = new System.Random(seed);
			PlayerPrefs.Open(prefsFolder);
		}

		public static RuntimePlatform Platform { set { Application.platform = value; } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		// Builds a prefab: a GameObject tree kept out of the scene, whose components get no messages
		// until Instantiate clones it into the scene.
		public static GameObject Prefab(Func<GameObject> build) {
			buildingAsset++;
			try {
				return build();
			} finally {
				buildingAsset--;
			}
		}

		public static IEnumerable<GameObject> Scene() { return objects.ToArray(); }

		public static void SetKey(KeyCode key, bool held) {
			if (held) keys.Add(key); else keys.Remove(key);
		}

		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

		// Calls every method of that name (private too) on the object's scripts, as SendMessage does;
		// a method with one parameter gets arg.
		public static void SendMessage(GameObject go, string method, object arg) {
			foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				// An object with no method of that name is skipped without a message, whereas
				// Unity's SendMessage logs an error by default when nothing receives it.
				if (!Send(c, method) && arg != null) Send(c, method, arg);
			}
		}

		public static void LoadLevel(string name) {
			if (!scenes.ContainsKey(name)) {
				LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parentTransform == null && !go.keepOnLoad) DestroyNow(go);
			}
			destroyQueue.Clear();
			Application.loadedLevelName = name;
			deferLifecycle++;
			try {
				scenes[name]();
			} finally {
				EndDefer();
			}
			foreach (GameObject go in objects.ToArray()) {
				if (!go.keepOnLoad || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					// The level is passed as 0 in this stub, where Unity passes the index of the
					// level that was loaded.
					if (c is MonoBehaviour && ((Behaviour)c).awoken && !Send(c, "OnLevelWasLoaded")) Send(c, "OnLevelWasLoaded", 0);
				}
			}
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / FrameStep);
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		public static void Step() {
			LevelJustLoaded = false;
			frame++;
			// deltaTime is a fixed FrameStep scaled by timeScale, unlike Unity, where it is the
			// measured time of the last frame; for example, a timeScale of 0.5 gives 0.01 on every
			// frame.
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame(keys);

			List<Behaviour> behaviours = Behaviours();
			foreach (Behaviour b in behaviours) {
				if (b.awoken && !b.started && b.enabledValue && !b.destroyed && b.go.activeInHierarchy) {
					b.started = true;
					object result;
					if (Invoke(b, "Start", out result) && result is IEnumerator) StartCoroutine((MonoBehaviour)b, (IEnumerator)result, null);
				}
			}
			// Physics is advanced once per frame by that frame's whole deltaTime, unlike Unity,
			// which steps it on a fixed timestep that does not depend on the frame rate.
			if (Time.deltaTime > 0) Physics.Simulate(Time.deltaTime);
			Broadcast(behaviours, "Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || c.lastFrame == frame || Time.time < c.resumeAt) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) {
					c.done = true;
					continue;
				}
				Resume(c);
			}
			Broadcast(behaviours, "LateUpdate");
			foreach (AudioSource a in All<AudioSource>()) a.Advance(FrameStep);
			foreach (Animation a in All<Animation>()) if (a.enabledValue) a.Advance(Time.deltaTime);
			GuiLabels.Clear();
			// OnGUI is sent once per frame in this stub, unlike Unity, which calls it once for
			// each GUI event and so several times per frame.
			Broadcast(behaviours, "OnGUI");

			while (destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			coroutines.RemoveAll(c => c.done);
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
				LevelJustLoaded = true;
			}
		}

		// Sent to the scripts that had started when the frame began.
		static void Broadcast(List<Behaviour> behaviours, string message) {
			foreach (Behaviour b in behaviours) {
				if (b.started && b.enabledValue && !b.destroyed && b.go.activeInHierarchy && FindMethod(b.GetType(), message, 0) != null) Send(b, message);
			}
		}

		static List<Behaviour> Behaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) if (c is MonoBehaviour) list.Add((Behaviour)c);
			}
			return list;
		}

		internal static List<T> All<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is T && !c.destroyed) list.Add((T)c);
			}
			return list;
		}

		// Lifecycle ---------------------------------------------------------------------------

		internal static void Awaken(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || !c.go.activeInHierarchy) return;
			if (deferLifecycle > 0) {
				pendingAwake.Add(b);
				return;
			}
			b.awoken = true;
			Send(b, "Awake");
			if (b.enabledValue && !b.destroyed) Send(b, "OnEnable");
		}

		static void EndDefer() {
			if (--deferLifecycle > 0) return;
			List<Behaviour> pending = new List<Behaviour>(pendingAwake);
			pendingAwake.Clear();
			foreach (Behaviour b in pending) {
				if (!b.awoken && !b.destroyed) Awaken(b);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive) {
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (nowActive) {
					if (!b.awoken) Awaken(b);
					else if (b.enabledValue) Send(b, "OnEnable");
				} else {
					if (b.awoken && b.enabledValue) Send(b, "OnDisable");
					StopCoroutines(b);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.go.activeSelfValue) ActiveChanged(child.go, nowActive);
			}
		}

		static void StopCoroutines(Component owner) {
			foreach (Coroutine c in coroutines) if (c.owner == owner) c.done = true;
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) ActiveChanged(go, false);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				MarkDestroyed(go);
				return;
			}
			Component c = (Component)o;
			if (c is Transform) {
				LogError("Destroying the transform component is not allowed.");
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && b.enabledValue && c.go.activeInHierarchy) Send(b, "OnDisable");
			StopCoroutines(c);
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		static void MarkDestroyed(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.go);
			foreach (Component c in go.components) {
				StopCoroutines(c);
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// Messages ----------------------------------------------------------------------------

		internal static MethodInfo FindMethod(Type type, string name, int parameters) {
			(Type, string, int) key = (type, name, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == parameters) {
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static bool Send(Component target, string message, params object[] args) {
			object result;
			return Invoke(target, message, out result, args);
		}

		static bool Invoke(Component target, string message, out object result, params object[] args) {
			result = null;
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null) return false;
			try {
				result = m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception e) {
			LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void LogError(string message) {
			Errors.Add(message);
			Write("[error] " + message);
		}

		public static void Write(string line) {
			Output.Add(line);
			if (Print != null) Print(line);
		}

		// Coroutines --------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (!owner.go.activeInHierarchy) {
				LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = methodName };
			coroutines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c) {
			c.lastFrame = frame;
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				c.done = true;
				LogException(e);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.time + wait.seconds : 0;
		}

		// Instantiate -------------------------------------------------------------------------

		internal static GameObject Clone(GameObject source) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			deferLifecycle++;
			GameObject clone;
			try {
				clone = CloneTree(source, null, map, pairs);
				clone.transform.localPositionValue = source.transform.position;
				clone.transform.localRotationValue = source.transform.rotation;
				foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], pair[0].GetType(), map);
			} finally {
				EndDefer();
			}
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs) {
			GameObject go = new GameObject(source.name);
			go.activeSelfValue = source.activeSelfValue;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.localPositionValue = source.transform.localPositionValue;
			t.localRotationValue = source.transform.localRotationValue;
			t.localScaleValue = source.transform.localScaleValue;
			t.parentTransform = parent;
			if (parent != null) parent.children.Add(t);
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)copy).enabledValue = b.enabledValue;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.go, t, map, pairs);
			foreach (Component c in go.components) Awaken(c);
			return go;
		}

		// Copies what Unity serializes: the public fields of game scripts, and the state of the
		// engine's own components; references inside the cloned tree point at the clones.
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map) {
			bool engine = type.Assembly == typeof(Object).Assembly;
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields of game scripts are always skipped here, even those marked
					// SerializeField, which Unity's Instantiate does copy.
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !engine && t.Assembly != typeof(Object).Assembly)) continue;
					object value;
					if (Remap(f.GetValue(from), map, out value)) f.SetValue(to, value);
				}
			}
		}

		static bool Remap(object value, Dictionary<Object, Object> map, out object result) {
			result = value;
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return true;
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				if (map.TryGetValue(o, out mapped)) result = mapped;
				return true;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					object item;
					Remap(array.GetValue(i), map, out item);
					copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					object mapped;
					Remap(item, map, out mapped);
					copy.Add(mapped);
				}
				result = copy;
				return true;
			}
			// Dictionaries are copied entry by entry, with their references remapped, unlike
			// Unity, which does not serialize dictionaries, so a clone made by Unity keeps the
			// field's initial value.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				IDictionary copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in (IDictionary)value) {
					object key, item;
					Remap(entry.Key, map, out key);
					Remap(entry.Value, map, out item);
					copy[key] = item;
				}
				result = copy;
				return true;
			}
			if (type.IsValueType) return true;
			if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return false;
			object clone = Activator.CreateInstance(type, true);
			CopyFields(value, clone, type, map);
			result = clone;
			return true;
		}
	}
}
