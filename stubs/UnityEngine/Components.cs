// Stand-in for the game engine (UnityEngine): Camera, Light, Renderer, colliders, Rigidbody, audio.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		// The first enabled camera on a running object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Object o in Engine.FindLive(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public Rect pixelRect {
			get {
				Rect r = rect;
				float x0 = Mathf.Clamp01(r.x), y0 = Mathf.Clamp01(r.y);
				float x1 = Mathf.Clamp01(r.x + r.width), y1 = Mathf.Clamp01(r.y + r.height);
				return new Rect(x0 * Screen.width, y0 * Screen.height, Math.Max(0, x1 - x0) * Screen.width, Math.Max(0, y1 - y0) * Screen.height);
			}
		}
		public float aspect {
			get { Rect p = pixelRect; return p.width > 0 && p.height > 0 ? p.width / p.height : 1f; }
		}

		// Half extents of the view at distance z (world units), in camera space.
		void HalfExtents(float z, out float hw, out float hh) {
			hh = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			hw = hh * aspect;
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hw, hh;
			HalfExtents(local.z, out hw, out hh);
			Rect px = pixelRect;
			float nx = hw != 0 ? local.x / hw : 0, ny = hh != 0 ? local.y / hh : 0;
			return new Vector3(px.x + (nx + 1) * 0.5f * px.width, px.y + (ny + 1) * 0.5f * px.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			Rect px = pixelRect;
			float nx = px.width > 0 ? (s.x - px.x) / px.width * 2 - 1 : 0;
			float ny = px.height > 0 ? (s.y - px.y) / px.height * 2 - 1 : 0;
			float hw, hh;
			HalfExtents(s.z, out hw, out hh);
			return transform.position + transform.rotation * new Vector3(nx * hw, ny * hh, s.z);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour {
		public LightShadows shadows = LightShadows.None;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public bool isKinematic;
		public float mass = 1f;
		[NonSerialized] public Vector3 velocity;

		// No simulation: only the resulting velocity is recorded.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			// The position argument is ignored in this stub, so no spin results, unlike Unity,
			// where a force applied away from the centre of mass also adds torque.
			switch (mode) {
			case ForceMode.Force: velocity += force * (Time.deltaTime / mass); break;
			case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}
	}

	public class AudioClip : Object {
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0; } }

		// A silent clip lengthSamples/frequency seconds long.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float playEnd, oneShotEnd;

		public bool isPlaying {
			get {
				if (playing && (loop || Time.time < playEnd)) return true;
				return Time.time < oneShotEnd;
			}
		}
		public void Play() {
			playing = clip != null;
			// Pitch is ignored here, so the end time is always the clip's length, unlike Unity,
			// where a pitch of 2 plays the clip in half the time.
			playEnd = Time.time + (clip != null ? clip.length : 0);
		}
		public void PlayOneShot(AudioClip clip) {
			if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
		}
		/// <summary>
		/// volumeScale is ignored in this stub, unlike Unity, which scales the one-shot's loudness
		/// by it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
		public void Stop() {
			playing = false;
			oneShotEnd = 0;
		}
	}
}
