using UnityEngine;

namespace Host {
	// What the scene builders share: objects, labels, buttons wired to their handler, blank sounds.
	public static class Build {
		public static GameObject Obj(string name, GameObject parent = null, bool active = true) {
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			if (!active) go.SetActive(false);
			return go;
		}

		public static UILabel Label(string name, GameObject parent, string text = "") {
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		// A button that sends function to target when clicked, as NGUI's UIButtonMessage does.
		public static GameObject Button(string name, GameObject parent, GameObject target, string function, bool active = true) {
			GameObject go = Obj(name, parent, active);
			go.AddComponent<UIButton>();
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return go;
		}

		// Sets an inspector field by name, for numbered fields such as lblPlaySlot1..6.
		public static void Set(object component, string field, object value) {
			component.GetType().GetField(field).SetValue(component, value);
		}

		// A blank sound of the given length.
		public static AudioClip Clip(string name, float length = 1f) {
			return new AudioClip(name, length);
		}

		public static AudioSource Audio(GameObject go, float clipLength = 1f) {
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = Clip(go.name, clipLength);
			return source;
		}
	}
}
