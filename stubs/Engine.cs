// Stand-in for Unity 3's player loop (UnityEngine is not available here), plus the host-facing API `Engine`:
// scenes, frames of 1/30 s, Awake/Start/Update/LateUpdate and mouse messages, Instantiate, Destroy and input.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Scenes
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
		static string levelName = "";
		internal static int loadedLevelIndex;
		static string pendingLevel;

		// Objects, in creation order (prefabs included; destroyed ones are removed at the end of each destroy batch).
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		static bool inFrame, building, loading;
		static double clock;
		static int frameCount;

		// Input: (frame, key, down) events, and the keys down / up during the current frame.
		static readonly List<System.Tuple<int, string, bool>> inputEvents = new List<System.Tuple<int, string, bool>>();
		internal static readonly HashSet<string> keysDown = new HashSet<string>();
		internal static readonly HashSet<string> keysUp = new HashSet<string>();

		// Mouse
		static GameObject hoverTarget, lastHit;
		static bool clickPending;

		public static event System.Action<string> SceneLoaded;

		public static string loadedLevelName { get { return levelName; } }

		// Live scene objects (not prefabs, not destroyed), in creation order.
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(o => !o.destroyed && !o.prefab).ToArray(); }
		}

		// Re-registering a name replaces its builder and keeps its index.
		public static void RegisterScene(string name, System.Action build)
		{
			if (!builders.ContainsKey(name)) sceneNames.Add(name);
			builders[name] = build;
		}

		// Marks root and its descendants as an asset: never woken or updated, not in Objects; gone with its scene.
		public static void Prefab(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			CollectHierarchy(root, all);
			foreach (GameObject go in all) go.prefab = true;
		}

		public static void Press(string key)
		{
			string k = KeyName(key);
			inputEvents.Add(System.Tuple.Create(frameCount + 1, k, true));
			inputEvents.Add(System.Tuple.Create(frameCount + 2, k, false));
		}

		public static void Hold(string key) { inputEvents.Add(System.Tuple.Create(frameCount + 1, KeyName(key), true)); }

		public static void Release(string key) { inputEvents.Add(System.Tuple.Create(frameCount + 1, KeyName(key), false)); }

		public static void Hover(GameObject go) { hoverTarget = go; }

		public static void Click(GameObject go)
		{
			hoverTarget = go;
			clickPending = true;
		}

		static string KeyName(string key)
		{
			if (key == null) throw new System.ArgumentNullException("key");
			if (string.Equals(key, "Fire1", System.StringComparison.OrdinalIgnoreCase)) return "Fire1";
			KeyCode code;
			if (key.Length > 0 && !char.IsDigit(key[0]) && key[0] != '-' && System.Enum.TryParse(key, true, out code))
				return code.ToString();
			throw new System.ArgumentException("Unknown key: " + key + " (a KeyCode name or Fire1)");
		}

		// One frame of (1/30 s) * Time.timeScale.
		public static void Frame()
		{
			if (inFrame || loading) throw new System.InvalidOperationException("Engine.Frame() called during a frame or a scene load");
			inFrame = true;
			try
			{
				frameCount++;
				clock += Time.deltaTime;
				keysDown.Clear();
				keysUp.Clear();
				foreach (System.Tuple<int, string, bool> e in inputEvents)
					if (e.Item1 == frameCount) (e.Item3 ? keysDown : keysUp).Add(e.Item2);
				inputEvents.RemoveAll(e => e.Item1 <= frameCount);

				DestroyQueued();	// left from outside a frame
				GameObject[] present = objects.ToArray();
				AwakeAll();

				foreach (MonoBehaviour mb in Scripts(present))
					if (!mb.started && Runs(mb))
					{
						mb.started = true;
						Invoke(mb, "Start");
					}

				MouseMessages();

				// Each frame sends only Start, Update and LateUpdate. Unity's loop also runs
				// FixedUpdate and OnGUI, which scripts never receive in this stub.
				foreach (MonoBehaviour mb in Scripts(present))
					if (mb.started && Runs(mb)) Invoke(mb, "Update");
				foreach (MonoBehaviour mb in Scripts(present))
					if (mb.started && Runs(mb)) Invoke(mb, "LateUpdate");

				DestroyQueued();
				List<Object> due = new List<Object>();
				timedDestroys.RemoveAll(kv =>
				{
					if (kv.Value > clock + 1e-6) return false;
					due.Add(kv.Key);
					return true;
				});
				foreach (Object o in due) DestroyNow(o);
				objects.RemoveAll(o => o.destroyed);
			}
			finally
			{
				inFrame = false;
			}
			LoadPending();
		}

		// The scripts of these objects, looked up at the time of each call.
		static IEnumerable<MonoBehaviour> Scripts(GameObject[] gos)
		{
			foreach (GameObject go in gos)
			{
				if (go.destroyed || go.prefab) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) yield return mb;
				}
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			GameObject go = mb.owner;
			return !mb.destroyed && (object)go != null && !go.destroyed && !go.prefab && go.active && mb.enabled;
		}

		static bool Alive(GameObject go) { return (object)go != null && !go.destroyed && !go.prefab && go.active; }

		// Exit to the object the pointer left, then Down (after a Click) and Over to the one under it.
		static void MouseMessages()
		{
			// Only OnMouseExit, OnMouseDown and OnMouseOver are sent, to whatever object Hover or
			// Click last named. Unity also sends OnMouseEnter, OnMouseUp and OnMouseDrag, which
			// never arrive in this stub.
			GameObject current = Alive(hoverTarget) ? hoverTarget : null;
			if ((object)lastHit != (object)current)
			{
				if (Alive(lastHit)) SendToScripts(lastHit, "OnMouseExit");
				lastHit = current;
			}
			if ((object)current != null)
			{
				if (clickPending) SendToScripts(current, "OnMouseDown");
				if (Alive(current)) SendToScripts(current, "OnMouseOver");
			}
			clickPending = false;
		}

		static bool SendToScripts(GameObject go, string message)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Invoke(c, message)) found = true;
			return found;
		}

		internal static void SendMessage(GameObject go, string message)
		{
			if (!SendToScripts(go, message)) Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		// ---- Scenes

		internal static string SceneName(int index)
		{
			return index >= 0 && index < sceneNames.Count ? sceneNames[index] : "#" + index;
		}

		internal static void RequestLoad(string name)
		{
			if (name == null || !builders.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
			if (!inFrame && !loading) LoadPending();
		}

		static void LoadPending()
		{
			while (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}

		static void Load(string name)
		{
			loading = true;
			try
			{
				foreach (GameObject go in objects)
				{
					go.destroyed = true;
					foreach (Component c in go.components) c.destroyed = true;
				}
				objects.Clear();
				destroyQueue.Clear();
				timedDestroys.Clear();
				lastHit = null;
				clickPending = false;
				levelName = name;
				loadedLevelIndex = sceneNames.IndexOf(name);
				building = true;
				try
				{
					builders[name]();
				}
				finally
				{
					building = false;
				}
				AwakeAll();
			}
			finally
			{
				loading = false;
			}
			System.Action<string> handler = SceneLoaded;
			if (handler != null) handler(name);
		}

		// ---- Object life

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void CollectHierarchy(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				if ((object)child.owner != null) CollectHierarchy(child.owner, list);
		}

		static void AwakeAll()
		{
			foreach (GameObject go in objects.ToArray()) AwakeObject(go);
		}

		// Awake, once, to the components of an active live object (not while a scene is being built).
		internal static void AwakeObject(GameObject go)
		{
			if (building || go.destroyed || go.prefab || !go.active) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken || c.destroyed) continue;
				c.awoken = true;
				// Awake is the only message sent here. Unity follows it with OnEnable, and sends
				// OnDisable and OnDestroy when objects go; this stub's wake, destroy and load code
				// sends none of them.
				if (c is MonoBehaviour) Invoke(c, "Awake");
			}
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
				return;
			}
			if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, double>(obj, clock + t));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		static void DestroyQueued()
		{
			if (destroyQueue.Count == 0) return;
			Object[] queued = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in queued) DestroyNow(o);
			objects.RemoveAll(o => o.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if ((object)go != null)
			{
				List<GameObject> all = new List<GameObject>();
				CollectHierarchy(go, all);
				go.transform.SetParentRaw(null);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			else if ((object)comp != null)
			{
				comp.destroyed = true;
				if ((object)comp.owner != null) comp.owner.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		// ---- Instantiate

		// Clones the whole hierarchy under the original's GameObject; returns the clone's matching object.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			if ((object)original == null) throw new System.ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if ((object)srcRoot == null && original is Component) srcRoot = ((Component)original).owner;
			// Unity's Instantiate clones any Object, such as a material. This stub clones only a
			// GameObject, or a Component together with its owner's hierarchy, and throws for
			// anything else.
			if ((object)srcRoot == null) throw new System.NotSupportedException("Instantiate of a " + original.GetType().Name + " is not supported by the stand-in");

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			CollectHierarchy(srcRoot, sources);
			List<GameObject> clones = new List<GameObject>();
			List<Component> sourceComps = new List<Component>();
			foreach (GameObject s in sources)
			{
				GameObject d = new GameObject((object)s == (object)srcRoot ? s.name + "(Clone)" : s.name);
				d.SetActiveRaw(s.active);
				map[s] = d;
				map[s.transform] = d.transform;
				Transform st = s.transform, dt = d.transform;
				dt.localPos = st.localPos;
				dt.localRot = st.localRot;
				dt.localScl = st.localScl;
				if ((object)s != (object)srcRoot) dt.SetParentRaw((Transform)map[st.parentTransform]);
				foreach (Component sc in s.components)
				{
					if (sc is Transform || sc.destroyed) continue;
					Component dc = (Component)System.Activator.CreateInstance(sc.GetType(), true);
					dc.owner = d;
					d.components.Add(dc);
					map[sc] = dc;
					sourceComps.Add(sc);
				}
				clones.Add(d);
			}

			Transform root = clones[0].transform;
			if (position.HasValue)
			{
				root.localPos = position.Value;
				root.localRot = rotation.ToNumerics();
			}
			else
			{
				root.localPos = srcRoot.transform.position;
				root.localRot = srcRoot.transform.rotation;
			}

			foreach (Component sc in sourceComps)
			{
				Component dc = (Component)map[sc];
				CopyFields(sc, dc, map, 0);
				dc.CopyState(sc);
			}
			foreach (GameObject d in clones) AwakeObject(d);
			return map[original];
		}

		// ---- Serialization (public fields and [SerializeField] ones, of the types Unity serializes)

		static readonly Dictionary<System.Type, FieldInfo[]> fieldCache = new Dictionary<System.Type, FieldInfo[]>();
		const int MaxDepth = 7;

		static FieldInfo[] SerializedFields(System.Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (System.Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (IsSerialized(f)) list.Add(f);
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(System.NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.GetCustomAttributes(false).Any(a => a.GetType().Name == "SerializeField")) return false;
			return IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(System.Type t, bool collections)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return collections && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType)
				return collections && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.IsPointer || t.IsAbstract || typeof(System.Delegate).IsAssignableFrom(t)) return false;
			if (t.Assembly == typeof(Engine).Assembly && t.IsValueType) return true;
			return t.IsDefined(typeof(System.SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}

		static bool IsList(System.Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		static object CopyValue(object value, System.Type type, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return DefaultValue(type, depth);
			Object obj = value as Object;
			if ((object)obj != null)
			{
				if (obj.destroyed) return null;
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (type.IsArray)
			{
				System.Type e = type.GetElementType();
				System.Array a = (System.Array)value;
				System.Array copy = System.Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), e, map, depth + 1), i);
				return copy;
			}
			if (IsList(type))
			{
				System.Type e = type.GetGenericArguments()[0];
				IList copy = (IList)System.Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, e, map, depth + 1));
				return copy;
			}
			if (type.IsValueType || value is string) return value;
			if (depth >= MaxDepth) return null;
			object inner = System.Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, inner, map, depth + 1);
			return inner;
		}

		// What Unity's serializer puts in place of null: "", an empty array or list, a new serializable object.
		static object DefaultValue(System.Type type, int depth)
		{
			if (type == typeof(string)) return "";
			if (typeof(Object).IsAssignableFrom(type)) return null;
			if (type.IsArray) return System.Array.CreateInstance(type.GetElementType(), 0);
			if (IsList(type)) return System.Activator.CreateInstance(type);
			if (depth >= MaxDepth || type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) == null) return null;
			object inner = System.Activator.CreateInstance(type, true);
			FillDefaults(inner, depth + 1);
			return inner;
		}

		static void FillDefaults(object target, int depth)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
				if (!f.FieldType.IsValueType && f.GetValue(target) == null) f.SetValue(target, DefaultValue(f.FieldType, depth));
		}

		// AddComponent: null serialized arrays and strings (and lists, serializable objects) get empty values.
		internal static void FillSerializedDefaults(Component c) { FillDefaults(c, 0); }

		// ---- Messages (found by name whatever their access, the most derived declaration first)

		static readonly Dictionary<System.Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<System.Type, Dictionary<string, MethodInfo>>();

		static MethodInfo FindMethod(System.Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				methodCache[type] = byName;
			}
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (m != null) break;
			}
			byName[name] = m;
			return m;
		}

		// Calls the message if the script has it; an exception is printed (as Unity logs it) and the frame goes on.
		static bool Invoke(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (System.Exception e)
			{
				MethodBase where = null;
				System.Diagnostics.StackFrame frame = new System.Diagnostics.StackTrace(e, false).GetFrame(0);
				if (frame != null) where = frame.GetMethod();
				string at = where == null ? "" : " (at " + (where.DeclaringType == null ? "" : where.DeclaringType.Name + ".") + where.Name + ")";
				// Unity logs the exception's whole stack trace. This stub prints only its type,
				// its message and the method that threw.
				Debug.LogError(e.GetType().Name + ": " + e.Message + at);
			}
			return true;
		}
	}
}
