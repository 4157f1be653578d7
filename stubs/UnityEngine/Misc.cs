// Stand-in for the game engine (UnityEngine): Debug, Gizmos, GUI, GUILayout, PlayerPrefs, SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Debug {
		/// <summary>
		/// Every level goes to standard output, with only a "Warning: " or "Error: " prefix to tell
		/// them apart, and Break does nothing here, while Unity's Break pauses the editor.
		/// </summary>
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void Break() { }
		/// <summary>
		/// These calls and Gizmos.DrawWireSphere draw nothing in this stub, where Unity draws in
		/// the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class GUI {
		static readonly List<Vector2> queued = new List<Vector2>();
		static readonly List<Vector2> clicks = new List<Vector2>();
		public static Color color = Color.white;

		// A click at a GUI point (y down from the top) for the next frame's OnGUI.
		public static void QueueClick(Vector2 guiPosition) { queued.Add(guiPosition); }

		/// <summary>
		/// Unlike Unity, which reacts to mouse events, a button here is pressed only by a click
		/// queued with QueueClick before the frame; the first button whose rect holds the point
		/// takes the click, so one click presses at most one button.
		/// </summary>
		public static bool Button(Rect position, string text) {
			for (int i = 0; i < clicks.Count; i++)
				if (position.Contains(clicks[i])) {
					clicks.RemoveAt(i);
					return true;
				}
			return false;
		}

		internal static void BeginFrame() {
			clicks.Clear();
			clicks.AddRange(queued);
			queued.Clear();
			GUILayout.DrawnLabels.Clear();
		}
		internal static void EndFrame() { clicks.Clear(); }
		internal static void Clear() {
			queued.Clear();
			clicks.Clear();
			GUILayout.DrawnLabels.Clear();
			color = Color.white;
		}
	}

	public static class GUILayout {
		public static List<string> DrawnLabels { get; } = new List<string>();
		public static void BeginArea(Rect screenRect) { }
		public static void Label(string text) { DrawnLabels.Add(text); }
		public static void EndArea() { }
	}

	// Saved to a file (one "type<TAB>key<TAB>value" line each), read on first use.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, KeyValuePair<char, string>> prefs;

		public static string FilePath {
			get {
				if (path == null) {
					path = Environment.GetEnvironmentVariable("GAME_PREFS");
					if (string.IsNullOrEmpty(path))
						path = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".game-prefs");
				}
				return path;
			}
			set {
				path = value;
				prefs = null;
			}
		}

		static Dictionary<string, KeyValuePair<char, string>> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath)) {
						string[] f = line.Split('\t');
						if (f.Length == 3 && f[0].Length == 1)
							prefs[Unescape(f[1])] = new KeyValuePair<char, string>(f[0][0], Unescape(f[2]));
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Save() {
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> p in Prefs)
				b.Append(p.Value.Key).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, b.ToString());
		}

		/// <summary>
		/// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, char type, string value) {
			Prefs[key] = new KeyValuePair<char, string>(type, value);
			Save();
		}
		static string Get(string key, char type) {
			KeyValuePair<char, string> v;
			return Prefs.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) {
			string s = Get(key, 'i');
			return s != null ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f) {
			string s = Get(key, 'f');
			return s != null ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) {
			if (Prefs.Remove(key)) Save();
		}
		public static void DeleteAll() {
			Prefs.Clear();
			Save();
		}
	}

	public static class SystemInfo {
		static string id;
		// Stable on one machine: a hash of /etc/machine-id, or of the machine name.
		public static string deviceUniqueIdentifier {
			get {
				if (id == null) {
					string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
					if (seed == "") seed = Environment.MachineName;
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
					id = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return id;
			}
		}
	}
}
