// Stand-in for the static services of the Unity 4 engine API (UnityEngine): Time, Input,
// Application, Debug, GUI, Screen, RenderSettings, Resources, PlayerPrefs, the attributes and
// enums the scripts use. Called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
	}

	public enum KeyCode {
		None, Space, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, C, D, F, G, I, O, P, S, W, Menu, F1, F5,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Keys come from the host; the axes are raw (-1, 0, 1) from the arrows and WASD.
	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

		internal static void Reset() {
			held.Clear();
			previous.Clear();
			acceleration = Vector3.zero;
		}

		internal static void NextFrame(HashSet<KeyCode> keys) {
			previous = held;
			held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }

		public static float GetAxis(string axisName) {
			if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
			// Any axis name other than these two gives 0 in this stub, unlike Unity, which throws
			// an ArgumentException for an axis that is not set up in the Input Manager.
			return 0;
		}

		static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }

		public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey(KeyCode.Space); }

		public static Vector3 acceleration { get; internal set; }
		/// <summary>
		/// touches is always an empty array in this stub, unlike Unity, which returns the touches
		/// currently on the screen.
		/// </summary>
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public enum RuntimePlatform {
		OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor,
		IPhonePlayer, Android, LinuxPlayer
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		internal static RuntimePlatform DesktopPlatform() {
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
			if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
			return RuntimePlatform.LinuxPlayer;
		}

		public static void Quit() {
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}

		/// <summary>
		/// This stub only prints the address, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Write("[url] " + url); }

		// A call to a function of the web page hosting the player: printed, as no page hosts it.
		public static void ExternalCall(string functionName, params object[] args) {
			EngineHost.Write("[external] " + functionName + "(" + string.Join(", ", args) + ")");
		}

		public static bool CanStreamedLevelBeLoaded(string levelName) { return EngineHost.scenes.ContainsKey(levelName); }

		// The load happens at the end of the frame.
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
	}

	public static class Debug {
		public static void Log(object message) { EngineHost.Write("[log] " + message); }
		/// <summary>
		/// This stub draws nothing, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class GUI {
		/// <summary>
		/// This stub only records the text in the frame's GuiLabels and ignores position, so
		/// nothing is drawn, unlike Unity, which renders the label.
		/// </summary>
		public static void Label(Rect position, string text) { EngineHost.GuiLabels.Add(text); }
	}

	public static class Screen {
		/// <summary>
		/// These are plain stored values in this stub, so setting them changes no display or sleep
		/// behavior, as Unity's would.
		/// </summary>
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class RenderSettings {
		public static float fogEndDistance { get; set; }
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			return EngineHost.resources.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	// Kept in one file, player.prefs, in the folder given by the environment variable
	// PLAYERPREFS_DIR (default: beside the program); written by Save() and at Quit.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Open(string folder) {
			if (folder == null) folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
			if (string.IsNullOrEmpty(folder)) folder = AppContext.BaseDirectory;
			file = Path.Combine(folder, "player.prefs");
			values = new Dictionary<string, object>();
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(value);
				else if (parts[0] == "f") values[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = value;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) {
					b.Append(s[i]);
					continue;
				}
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }

		public static void Save() {
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
				b.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, b.ToString());
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class MultilineAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
