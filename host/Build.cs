using System;
using System.Reflection;
using UnityEngine;

namespace Host {
	// What the scene builders share: objects, labels, buttons wired to their handler, blank sounds.
	public static class Build {
		public static GameObject Obj(string name, GameObject parent = null, bool active = true) {
			GameObject go = new GameObject(name);
			if (parent != null) {
				go.transform.parent = parent.transform;
				// A child starts at its parent's place, as in a prefab.
				go.transform.localPosition = Vector3.zero;
			}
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

		// One button a handler, named after it: OnClick_DisplayHelp gives btnDisplayHelp, and
		// OnClick_btnClose gives btnClose.
		public static void Buttons(GameObject parent, GameObject target, params string[] handlers) {
			foreach (string handler in handlers) {
				string name = handler.Substring(handler.IndexOf('_') + 1);
				Button(name.StartsWith("btn") ? name : "btn" + name, parent, target, handler);
			}
		}

		// For each public field of the component still unset that holds an object or a widget, an
		// object under parent named after the field; the prefix gives its widget (lbl a label,
		// sprite a sprite, slider a slider, btn a button).
		public static void Wire(Component component, GameObject parent) {
			foreach (FieldInfo f in component.GetType().GetFields()) {
				UnityEngine.Object current = f.GetValue(component) as UnityEngine.Object;
				if (current != null) continue;
				Type t = f.FieldType;
				if (t == typeof(GameObject)) f.SetValue(component, Widget(f.Name, parent));
				else if (t == typeof(UILabel) || t == typeof(UISprite) || t == typeof(UISlider) || t == typeof(UIButton)) {
					f.SetValue(component, Widget(f.Name, parent).GetComponent(t.Name));
				}
			}
		}

		public static GameObject Widget(string name, GameObject parent, bool active = true) {
			GameObject go = Obj(name, parent, active);
			if (name.StartsWith("lbl")) go.AddComponent<UILabel>();
			else if (name.StartsWith("sprite")) go.AddComponent<UISprite>();
			else if (name.StartsWith("slider") || name.StartsWith("progressBar") || name.StartsWith("ProgressBar")) go.AddComponent<UISlider>();
			else if (name.StartsWith("btn")) go.AddComponent<UIButton>();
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

		public static AudioClip[] Clips(string name, int count, float length = 1f) {
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips[i] = Clip(name + i, length);
			return clips;
		}

		public static AudioSource Audio(GameObject go, float clipLength = 1f) {
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = Clip(go.name, clipLength);
			return source;
		}
	}
}
