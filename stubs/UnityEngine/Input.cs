// Stand-in for the game engine (UnityEngine): Input (fingers set by the host), Time, Screen, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input {
		static readonly List<Vector2> fingers = new List<Vector2>();
		static int seen; // fingers [0, seen) have been through a frame
		static Vector2 lastPosition;

		// The host's fingers; none = all lifted. A finger new since the last call is Began on the
		// first frame it is seen, Moved after.
		public static void SetTouches(params Vector2[] positions) {
			seen = Math.Min(seen, positions.Length);
			fingers.Clear();
			fingers.AddRange(positions);
			if (positions.Length > 0) lastPosition = positions[0];
		}
		internal static void EndFrame() { seen = fingers.Count; }
		internal static void Clear() {
			fingers.Clear();
			seen = 0;
			lastPosition = Vector2.zero;
		}

		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index) {
			if (index < 0 || index >= fingers.Count) throw new ArgumentException("Index out of bounds.");
			return new Touch { fingerId = index, position = fingers[index], phase = index < seen ? TouchPhase.Moved : TouchPhase.Began };
		}
		public static Vector3 mousePosition { get { return new Vector3(lastPosition.x, lastPosition.y, 0); } }
		public static bool GetMouseButton(int button) { return button == 0 && fingers.Count > 0; }
	}

	public static class Time {
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class Random {
		internal static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}
}
