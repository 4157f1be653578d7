// Stand-in for the game engine (UnityEngine): Engine (frames, scenes, messages, Instantiate, Destroy, coroutines), Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, KeyValuePair<string, Action>> scenes =
			new Dictionary<string, KeyValuePair<string, Action>>(StringComparer.OrdinalIgnoreCase);
		internal static string pendingLoad, loadedLevel = "";
		internal static int frame;
		static int building;

		public static bool QuitRequested { get; internal set; }

		public static void RegisterScene(string name, Action build) {
			scenes[name] = new KeyValuePair<string, Action>(name, build);
		}

		public static void LoadScene(string name) {
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(name, out scene)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept && !go.isPrefab) DestroyNow(go);
			loadedLevel = scene.Key;
			building++;
			try {
				scene.Value();
			} finally {
				building--;
			}
			if (building == 0) {
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) RefreshOne(mb);
			}
		}

		public static void Frame() {
			frame++;
			Time.time += Time.deltaTime;
			for (int pass = 0; pass < 10; pass++) {
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.destroyed && mb.onEnabled && !mb.started) {
						mb.started = true;
						any = true;
						Call(mb, "Start", null, false);
					}
				if (!any) break;
			}
			// FixedUpdate is never sent in this stub, unlike Unity, which calls it on its fixed
			// timestep before Update; physics instead steps once per frame, after LateUpdate.
			Each("Update");
			RunCoroutines();
			Each("LateUpdate");
			Physics.Step();
			GUI.BeginFrame();
			// OnGUI is sent once per frame here, unlike Unity, which may call it several times per
			// frame, once for each GUI event such as layout and repaint.
			Each("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			while (pendingDestroy.Count > 0) {
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list) {
					if (o is GameObject go) DestroyNow(go);
					else if (o is Component c) DestroyComponentNow(c);
					else o.destroyed = true;
				}
			}
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		public static void Frames(int n) {
			for (int i = 0; i < n; i++) Frame();
		}

		public static void Reset() {
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLoad = null;
			loadedLevel = "";
			QuitRequested = false;
			frame = 0;
			Time.time = 0;
			Input.Clear();
			GUI.Clear();
			Physics.Clear();
		}

		public static GameObject Prefab(string name) {
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		public static IEnumerable<GameObject> AllObjects {
			get {
				foreach (GameObject go in objects.ToArray())
					if (go.live) yield return go;
			}
		}

		public static GameObject FindAny(string name) {
			foreach (GameObject go in objects)
				if (go.live && go.name == name) return go;
			return null;
		}

		internal static IEnumerable<Object> FindLive(Type type) {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.running) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- messages ----

		static readonly Dictionary<KeyValuePair<Type, string>, List<MethodInfo>> methodCache =
			new Dictionary<KeyValuePair<Type, string>, List<MethodInfo>>();

		static List<MethodInfo> Methods(Type type, string name) {
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			List<MethodInfo> list;
			if (methodCache.TryGetValue(key, out list)) return list;
			list = new List<MethodInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			methodCache[key] = list;
			return list;
		}

		// Calls the named method on the script if it has one; exceptions are logged as the engine does.
		internal static void Call(MonoBehaviour mb, string name, object arg, bool hasArg) {
			MethodInfo target = null;
			foreach (MethodInfo m in Methods(mb.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) {
					target = m;
					break;
				}
				if (ps.Length == 0 && target == null) target = m;
			}
			if (target == null) return;
			try {
				target.Invoke(mb, target.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
		}

		static void Each(string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.onEnabled && mb.started) Call(mb, message, null, false);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg) {
			if (!go.running) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, name, arg, hasArg);
		}

		// Brings the scripts of go and its children in line with their active/enabled state:
		// Awake once when first running, OnEnable/OnDisable on changes.
		internal static void Refresh(GameObject go) {
			if (building > 0) return;
			List<GameObject> sub = new List<GameObject>();
			Subtree(go.transform, sub);
			foreach (GameObject g in sub)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb) RefreshOne(mb);
		}

		static void RefreshOne(MonoBehaviour mb) {
			if (mb.destroyed) return;
			GameObject go = mb.gameObject;
			if (go.running && !mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.destroyed) return;
			bool run = go.running;
			if (run && mb.enabled && !mb.onEnabled) {
				mb.onEnabled = true;
				Call(mb, "OnEnable", null, false);
			} else if ((!run || !mb.enabled) && mb.onEnabled) {
				mb.onEnabled = false;
				Call(mb, "OnDisable", null, false);
			}
			if (!go.running)
				foreach (Coroutine co in coroutines)
					if (co.owner == mb) co.done = true;
		}

		static void Subtree(Transform t, List<GameObject> list) {
			list.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Subtree(c, list);
		}

		// ---- destroy ----

		internal static void Destroy(Object o) {
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
				return;
			}
			if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		static void DestroyNow(GameObject go) {
			if (go.destroyed) return;
			List<GameObject> sub = new List<GameObject>();
			Subtree(go.transform, sub);
			foreach (GameObject g in sub)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.onEnabled) {
						mb.onEnabled = false;
						Call(mb, "OnDisable", null, false);
					}
			foreach (GameObject g in sub)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null, false);
			foreach (GameObject g in sub) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			go.transform.SetParentRaw(null);
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void DestroyComponentNow(Component c) {
			if (c.destroyed) return;
			if (c is MonoBehaviour mb) {
				if (mb.onEnabled) {
					mb.onEnabled = false;
					Call(mb, "OnDisable", null, false);
				}
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// Only game objects and components can be cloned in this stub, unlike Unity, whose
			// Instantiate also clones other objects such as materials and scriptable objects.
			if (src == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			building++;
			try {
				clone = CloneTree(src, null, map);
				clone.name = src.name + "(Clone)";
				foreach (KeyValuePair<object, object> p in map)
					if (p.Key is Component c) CopyFields(c, p.Value, c.GetType(), map, 0);
				if (position.HasValue) clone.transform.localPosition = position.Value;
				if (rotation.HasValue) clone.transform.localRotation = rotation.Value;
			} finally {
				building--;
			}
			Refresh(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetParentRaw(parent);
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what the engine would serialize: engine components' own state, and in scripts the
		// public and [SerializeField] fields.
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(flags)) {
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral || !Serializable(f.FieldType)) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(object);
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth) {
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) {
				object r;
				return map.TryGetValue(o, out r) ? r : o;
			}
			if (v is Array a) {
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			if (v is IList list) {
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (depth >= 7) return null;
			object copy;
			try {
				copy = Activator.CreateInstance(v.GetType(), true);
			} catch (MissingMethodException) {
				copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			}
			CopyFields(v, copy, v.GetType(), map, depth + 1);
			return copy;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine { owner = owner, routine = routine, lastFrame = frame };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co) {
			try {
				if (co.routine.MoveNext()) co.current = co.routine.Current;
				else co.done = true;
			} catch (Exception e) {
				co.done = true;
				Debug.LogError(e.ToString());
			}
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.running) {
					co.done = true;
					continue;
				}
				if (co.lastFrame >= frame) continue;
				// Any other yielded value resumes the routine on the next frame in this stub,
				// unlike Unity, where a wait for seconds, for a fixed update or for the end of the
				// frame holds it until then.
				if (co.current is WWW w && !w.isDone) continue;
				if (co.current is Coroutine inner && !inner.done) continue;
				co.lastFrame = frame;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }
		/// <summary>
		/// Quit only sets QuitRequested in this stub, unlike Unity, which closes the running
		/// player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
	}
}
