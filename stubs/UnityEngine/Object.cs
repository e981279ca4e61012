// Stand-in for the Unity 4 object model (UnityEngine): Object with its fake null and deferred
// Destroy, GameObject, Component, Behaviour, MonoBehaviour with coroutines, and Transform with its
// hierarchy. The lifecycle (Awake, OnEnable, Start, OnDisable) runs as Unity runs it; the frame
// loop itself is in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) {
			if (!IsNull(obj)) EngineHost.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.Root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) {
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = EngineHost.Clone(source);
			if (original is Component) return clone.components[source.components.IndexOf((Component)original)];
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object clone = Instantiate(original);
			Transform t = clone is Component ? ((Component)clone).transform : ((GameObject)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		// Active scene objects only, as Unity returns them; the array's runtime type is type[].
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.Scene()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfValue = true;
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] string tagValue = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			isAsset = EngineHost.buildingAsset > 0;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			if (!isAsset) EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This stub's setter takes any string; Unity throws when the tag is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = value; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform) if (!t.go.activeSelfValue) return false;
				return !destroyed;
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(req.type) == null) AddComponent(req.type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!isAsset) EngineHost.Awaken(c);
			return c;
		}

		internal Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) {
			foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component {
			if (!t.go.activeInHierarchy) return;
			foreach (Component c in t.go.components) if (c is T && !c.destroyed) found.Add((T)c);
			foreach (Transform child in t.children) Collect(child, found);
		}

		public void SetActive(bool value) {
			if (activeSelfValue == value) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (!isAsset && wasActive != activeInHierarchy) EngineHost.ActiveChanged(this, !wasActive);
		}

		/// <summary>
		/// This stub matches only the object's own name; Unity also treats a name containing '/' as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in EngineHost.Scene()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// For a tag that is not defined, this stub gives an empty array; Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.Scene()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
	}

	public class Behaviour : Component {
		[NonSerialized] internal bool enabledValue = true;
		[NonSerialized] internal bool awoken, started;

		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				enabledValue = value;
				if (awoken && go.activeInHierarchy) EngineHost.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 0);
			return m == null ? null : EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, 1);
			return m == null ? null : EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, new[] { value }), methodName);
		}

		// Only coroutines started by name are stopped, as in Unity.
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in EngineHost.coroutines) if (c.owner == this && c.methodName == methodName) c.done = true;
		}
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		internal Vector3 localPositionValue;
		internal Quaternion localRotationValue = Quaternion.identity;
		internal Vector3 localScaleValue = Vector3.one;

		internal Transform Root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				bool wasActive = go.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScaleValue = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				if (!go.isAsset && wasActive != go.activeInHierarchy) EngineHost.ActiveChanged(go, !wasActive);
			}
		}

		internal Vector3 lossyScale {
			get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
		}

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }
		public Vector3 localEulerAngles { get { return localRotationValue.eulerAngles; } set { localRotationValue = Quaternion.Euler(value); } }

		public Vector3 position {
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		internal Vector3 right { get { return rotation * Vector3.right; } }

		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotationValue = localRotationValue * q;
			else rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-6f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public enum Space { World, Self }
}
