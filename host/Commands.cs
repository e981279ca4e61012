using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host {
	// The typed commands: show, click NAME, key KEY, hold KEY SECONDS, tilt X Y Z, wait SECONDS, quit.
	public static class Commands {
		public static void Execute(string line) {
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			try {
				switch (w[0] + "/" + w.Length) {
				case "show/1": Show(); return;
				case "quit/1": Application.Quit(); return;
				}
				Run(w);
				// A scene loaded at the end of the last frame is shown after its first frame.
				if (EngineHost.LevelJustLoaded && !EngineHost.QuitRequested) EngineHost.Step();
				return;
			} catch (FormatException) {
			}
			EngineHost.Write("? unknown command, skipped: " + line.Trim());
		}

		static void Run(string[] w) {
			switch (w[0] + "/" + w.Length) {
			case "click/2": Click(w[1]); return;
			case "key/2": Press(Key(w[1]), 0); return;
			case "hold/3": Press(Key(w[1]), Number(w[2])); return;
			case "tilt/4":
				EngineHost.SetAcceleration(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])));
				EngineHost.Step();
				return;
			case "wait/2": EngineHost.Run(Number(w[1])); return;
			default: throw new FormatException();
			}
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// A KeyCode name, or up/down/left/right, esc, or a digit.
		static KeyCode Key(string name) {
			switch (name.ToLowerInvariant()) {
			case "up": return KeyCode.UpArrow;
			case "down": return KeyCode.DownArrow;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			case "esc": return KeyCode.Escape;
			}
			if (name.Length == 1 && char.IsDigit(name[0])) return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + name);
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) return key;
			throw new FormatException();
		}

		// Holds the key for one frame, or for the seconds given, then releases it for a frame.
		static void Press(KeyCode key, float seconds) {
			EngineHost.SetKey(key, true);
			EngineHost.Step();
			if (seconds > 0) EngineHost.Run(seconds - EngineHost.FrameStep);
			EngineHost.SetKey(key, false);
			EngineHost.Step();
		}

		static void Click(string name) {
			GameObject button = EngineHost.Scene().FirstOrDefault(go => go.name == name && go.activeInHierarchy && go.GetComponent<UIButton>() != null);
			if (button == null) {
				EngineHost.Write("? no active button " + name);
				return;
			}
			if (!button.GetComponent<UIButton>().isEnabled) {
				EngineHost.Write("? button " + name + " is disabled");
				return;
			}
			EngineHost.SendMessage(button, "OnClick", null);
			EngineHost.Step();
		}

		// Each active label with its text and each active slider with its value, the labels drawn by
		// OnGUI, then the active buttons.
		static void Show() {
			foreach (GameObject go in EngineHost.Scene()) {
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && go.activeInHierarchy) EngineHost.Write(go.name + ": " + label.text.Replace("\r", "").Replace("\n", " / "));
				UISlider slider = go.GetComponent<UISlider>();
				if (slider != null && go.activeInHierarchy) EngineHost.Write(go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			}
			foreach (string text in EngineHost.GuiLabels) if (text.Length > 0) EngineHost.Write("gui: " + text);
			string[] buttons = EngineHost.Scene().Where(go => go.activeInHierarchy && go.GetComponent<UIButton>() != null && go.GetComponent<UIButton>().isEnabled).Select(go => go.name).ToArray();
			EngineHost.Write("buttons: " + string.Join(" ", buttons));
		}
	}
}
