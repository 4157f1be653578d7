// The start program's commands: typed lines turned into scene loads, frames, touches and UI events.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		/// <summary>
		/// The object that the last "press" sent OnPress(true) to; "release" sends it
		/// OnPress(false) and then clears it, so a release with no press before it only clears the
		/// touches.
		/// </summary>
		static GameObject pressed;

		static GameObject Active(string name)
		{
			// Takes the first object of that name that is active in the hierarchy, passing over
			// inactive ones; on no match it prints a note and returns null, and the callers then
			// skip the command.
			GameObject g = Engine.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			if (g == null) {
				Console.WriteLine("no active object " + name);
			}
			return g;
		}

		static float F(string s)
		{
			// Invariant culture reads "0.5" with a dot whatever the machine's locale is.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Runs one command line; false once the program is to end.
		/// </summary>
		public static bool Run(string line)
		{
			line = line.Trim();
			// Blank and "#" lines return before the echo, so they are neither printed nor run.
			if (line.Length == 0 || line.StartsWith("#")) {
				return true;
			}
			Console.WriteLine("> " + line);
			// A missing argument makes w[1] or a later index throw, and the catch below prints
			// that as "error: ..." while reading goes on.
			string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			GameObject g;
			try {
				switch (w[0]) {
				case "load":
					Engine.LoadScene(w[1]);
					break;
				case "frames":
					// The quit check comes after every frame, so "frames 100" stops at the frame
					// that asks to quit and returns false.
					for (int i = int.Parse(w[1]); i > 0; i--) {
						Engine.Frame();
						if (Engine.QuitRequested) {
							Console.WriteLine("quit");
							return false;
						}
					}
					break;
				case "click":
					if ((g = Active(w[1])) != null) {
						// A click is a press, a release and a click sent in that order, with no
						// touch set.
						g.SendMessage("OnPress", true);
						g.SendMessage("OnPress", false);
						g.SendMessage("OnClick");
					}
					break;
				case "press":
					if ((g = Active(w[1])) != null) {
						Input.SetTouches(new Vector2(F(w[2]), F(w[3])));
						g.SendMessage("OnPress", true);
						pressed = g;
					}
					break;
				case "touch":
					if (w.Length >= 5) {
						Input.SetTouches(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
					} else {
						Input.SetTouches(new Vector2(F(w[1]), F(w[2])));
					}
					break;
				case "release":
					Input.SetTouches();
					if (pressed) {
						pressed.SendMessage("OnPress", false);
					}
					pressed = null;
					break;
				case "gui":
					GUI.QueueClick(new Vector2(F(w[1]), F(w[2])));
					break;
				case "type":
					if ((g = Active(w[1])) != null) {
						// At most three parts, so the third keeps its inner spaces: "type Name Big
						// Bob" sets "Big Bob", and with no text the label is emptied.
						string[] p = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
						g.GetComponent<UILabel>().text = p.Length > 2 ? p[2] : "";
					}
					break;
				case "slide":
					if ((g = Active(w[1])) != null) {
						g.GetComponent<UISlider>().value = F(w[2]);
					}
					break;
				case "show":
					Show();
					break;
				case "prefs":
					Console.WriteLine(File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath).TrimEnd() : "(no prefs)");
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + w[0]);
					break;
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
			return true;
		}

		static void Show()
		{
			Console.WriteLine("scene " + Application.loadedLevelName);
			Loading ld = Loading.Inst;
			Console.WriteLine("loading " + (ld ? (ld.overlay.activeSelf ? "on" : "off") : "none"));
			foreach (GameObject g in Engine.AllObjects.ToList()) {
				if (!g.activeInHierarchy) {
					continue;
				}
				UILabel l = g.GetComponent<UILabel>();
				if (l) {
					Console.WriteLine("label " + g.name + ": " + l.text);
				}
				UISprite s = g.GetComponent<UISprite>();
				if (s) {
					Console.WriteLine("sprite " + g.name + ": " + s.spriteName);
				}
			}
			foreach (string t in GUILayout.DrawnLabels) {
				Console.WriteLine("gui: " + t);
			}
		}
	}
}
