// The engine stand-in's own driver (not an engine API): the example and the tests call Engine.Frame / Run / Reset / Pause
// as the engine's player loop would. The rest of this file is the engine's inner work: the object list, the lifecycle
// messages, SendMessage, coroutines, destroy, Instantiate's copy and the serializer's rule for new components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
		static float fixedAccumulator;

		/// Runs one frame: time, Start, FixedUpdate (per fixed step), Update, coroutines, LateUpdate, end of frame
		/// (WaitForEndOfFrame, then the objects given to Destroy), and clears the one-frame input.
		public static void Frame(float realDelta = 1f / 60f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = realDelta;
			Time.unscaledTime += realDelta;
			Time.realtimeSinceStartup += realDelta;
			// The scaled step has no upper limit here, unlike the engine, which caps deltaTime at
			// Time.maximumDeltaTime (a third of a second by default). One long frame therefore
			// runs as many FixedUpdate steps as its whole elapsed time holds.
			Time.m_deltaTime = realDelta * Time.timeScale;
			Time.time += Time.m_deltaTime;

			ForEachLive(c => { if (!c.started) RunStart(c); });

			fixedAccumulator += Time.m_deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				try
				{
					ForEachLive(c =>
					{
						if (!c.started) RunStart(c);
						if (c.live) Call(c, "FixedUpdate");
					});
				}
				finally { Time.inFixedStep = false; }
			}

			ForEachLive(c =>
			{
				if (!c.started) RunStart(c);
				if (c.live) Call(c, "Update");
			});

			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !co.endOfFrame && Ready(co)) Step(co);

			ForEachLive(c => { if (c.started) Call(c, "LateUpdate"); });

			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.endOfFrame) Step(co);

			for (int pass = 0; pass < 10; pass++)
			{
				List<Object> due = new List<Object>();
				pendingDestroy.RemoveAll(p => { bool d = p.Value <= Time.time; if (d) due.Add(p.Key); return d; });
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}

			Input.EndFrame();
		}

		/// Runs frames of 1/60 s until that much time has passed.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-3);
			for (int i = 0; i < frames; i++) Frame(1f / 60f);
		}

		/// Destroys every object at once (OnDisable / OnDestroy run) and resets time, input, screen and application state.
		public static void Reset()
		{
			for (int pass = 0; pass < 5 && roots.Count > 0; pass++)
				foreach (Transform root in roots.ToArray()) DestroyNow(root.gameObject);
			objects.Clear();
			roots.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			destroying.Clear();
			fixedAccumulator = 0f;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
		}

		/// The device pauses (true) or resumes (false) the app: OnApplicationPause(pause) on the behaviours of active objects.
		public static void Pause(bool pause) { SendToAll("OnApplicationPause", pause); }

		internal static void SendToAll(string method, object arg)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c.awoken && !c.destroyed) Call(c, method, arg);
			}
		}

		// ---- objects and hierarchy ----

		internal static void Register(GameObject go) { objects.Add(go); roots.Add(go.transform); }
		internal static GameObject[] AllObjects() { return objects.ToArray(); }
		internal static List<Transform> Siblings(Transform t) { return t.m_parent == null ? roots : t.m_parent.children; }
		internal static void Unlink(Transform t) { Siblings(t).Remove(t); }
		internal static void Link(Transform t) { Siblings(t).Add(t); }

		static void ForEachLive(Action<Component> action)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c.live && !c.destroyed && c.m_gameObject == go && go.activeInHierarchy) action(c);
			}
		}

		static void RunStart(Component c)
		{
			c.started = true;
			object r = Call(c, "Start");
			if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
		}

		/// The object became active in the hierarchy: Awake (once) and OnEnable for its components, then its active children.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c.destroyed) continue;
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
				if (!c.live && !c.destroyed && c.isEnabled && go.activeInHierarchy) { c.live = true; Call(c, "OnEnable"); }
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.m_active && go.activeInHierarchy) Activate(child.gameObject);
		}

		/// The object stopped being active in the hierarchy: OnDisable, and its coroutines end; the same for its children.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				if (c.live) { c.live = false; Call(c, "OnDisable"); }
			}
			foreach (Transform child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_gameObject == null || !b.awoken || b.destroyed || !b.m_gameObject.activeInHierarchy) return;
			if (b.m_enabled && !b.live) { b.live = true; Call(b, "OnEnable"); }
			else if (!b.m_enabled && b.live) { b.live = false; Call(b, "OnDisable"); }
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.destroyed) throw new InvalidOperationException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(go.m_transform)) return go.m_transform;
				if (type != typeof(RectTransform)) return null;
				ReplaceTransform(go, new RectTransform());
				return go.m_transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			if (c is MonoBehaviour) FillNulls(c, 0);
			if (go.activeInHierarchy)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (!c.destroyed && !c.live && c.isEnabled && go.activeInHierarchy) { c.live = true; Call(c, "OnEnable"); }
			}
			return c;
		}

		/// A RectTransform takes the place of the plain Transform (a UI object), keeping its values, parent and children.
		static void ReplaceTransform(GameObject go, RectTransform rt)
		{
			Transform old = go.m_transform;
			rt.localPosition = old.localPosition;
			rt.localRotation = old.localRotation;
			rt.localScale = old.localScale;
			rt.m_parent = old.m_parent;
			List<Transform> siblings = Siblings(old);
			siblings[siblings.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (Transform child in rt.children) child.m_parent = rt;
			rt.m_gameObject = go;
			go.components[go.components.IndexOf(old)] = rt;
			go.m_transform = rt;
			old.destroyed = true;
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				if (c.live) { c.live = false; Call(c, "OnDisable"); }
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.m_gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (!destroying.Add(go)) return;
			if (go.activeInHierarchy) Deactivate(go);
			CallOnDestroy(go);
			if (!go.destroyed)
			{
				Unlink(go.transform);
				MarkDestroyed(go);
			}
			destroying.Remove(go);
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				c.live = false;
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		/// The methods of that name the type has, its own first, then its bases' (any access), up to the engine's base classes.
		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return methods[key] = list.ToArray();
		}

		/// With an argument, a one-parameter method first; without, a parameterless one first.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
		{
			MethodInfo any = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				if ((m.GetParameters().Length == 1) == withArg) return m;
				if (any == null) any = m;
			}
			return any;
		}

		/// Calls the message method on the component if it has one; an exception is logged, as the engine does.
		internal static object Call(Component c, string name, object arg = null)
		{
			MethodInfo m = FindMethod(c.GetType(), name, arg != null);
			return m == null ? null : Invoke(c, m, arg);
		}

		static object Invoke(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": " + e.Message); }
			return null;
		}

		/// SendMessage (mode 0), BroadcastMessage (1: with active descendants).
		internal static void Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options, int mode)
		{
			List<GameObject> targets = new List<GameObject>();
			if (mode > 0) Collect(go, targets);
			else targets.Add(go);
			bool received = false;
			foreach (GameObject target in targets)
			{
				if (!target.activeInHierarchy) continue;
				foreach (Component c in target.components.ToArray())
				{
					if (c.destroyed) continue;
					MethodInfo m = FindMethod(c.GetType(), name, hasArg);
					if (m == null) continue;
					received = true;
					Invoke(c, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, into);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			object y;
			try
			{
				if (!co.routine.MoveNext()) { Finish(co); return; }
				y = co.routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			if (co.done) return;
			co.resumeFrame = Time.frameCount + 1;
			co.resumeTime = -1f;
			co.waitFor = null;
			co.www = null;
			co.endOfFrame = false;
			if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) co.endOfFrame = true;
			else if (y is WWW www) co.www = www;
			else if (y is Coroutine c) { if (!c.done) co.waitFor = c; }
			else if (y is IEnumerator e)
			{
				Coroutine nested = StartCoroutine(co.owner, e);
				if (nested != null && !nested.done) co.waitFor = nested;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitFor != null) return co.waitFor.done;
			if (Time.frameCount < co.resumeFrame) return false;
			if (co.resumeTime >= 0f) return Time.time >= co.resumeTime;
			if (co.www != null) return co.www.isDone;
			return true;
		}

		/// Ended: a routine waiting for it goes on at once.
		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine other in coroutines.ToArray())
				if (!other.done && other.waitFor == co) { other.waitFor = null; Step(other); }
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		// ---- Instantiate and the serializer ----

		/// Copies the object with its children and components; references inside the copy point at the copy.
		/// Returns the map from each original object and component to its copy.
		internal static Dictionary<Object, Object> CloneGameObject(GameObject src, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			Vector3 worldPos = src.transform.position;
			Quaternion worldRot = src.transform.rotation;
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			else { rt.position = worldPos; rt.rotation = worldRot; }
			if (root.activeInHierarchy) Activate(root);
			return map;
		}

		static GameObject CopyTree(GameObject src, Transform parentCopy, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_active = src.m_active;
			Transform st = src.transform;
			if (st is RectTransform srt)
			{
				RectTransform crt = new RectTransform();
				ReplaceTransform(go, crt);
				crt.anchorMin = srt.anchorMin;
				crt.anchorMax = srt.anchorMax;
				crt.pivot = srt.pivot;
				crt.sizeDelta = srt.sizeDelta;
			}
			Transform ct = go.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			if (parentCopy != null)
			{
				Unlink(ct);
				ct.m_parent = parentCopy;
				Link(ct);
			}
			map[src] = go;
			map[st] = ct;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children) CopyTree(child.gameObject, ct, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				// The engine's own components (UnityEngine types) keep all their state; scripts keep their saved fields.
				bool script = t.Assembly != typeof(Object).Assembly || t.Namespace == null || !t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSaved(f, script)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
			}
			if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
			if (to is MonoBehaviour) FillNulls(to, 0);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (v is IList list)
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in list) r.Add(CopyValue(e, map, depth + 1));
				return r;
			}
			// A [Serializable] class value nested past depth 7 comes out null in the copy, sooner
			// than the engine serializer, whose depth limit is 10.
			if (depth > 7) return null;
			object c = New(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSaved(f, true)) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
			return c;
		}

		/// A field the engine saves: of a script, public or [SerializeField] and not [NonSerialized]; of an engine
		/// component, any; never static, const or readonly; of a type the serializer keeps.
		static bool IsSaved(FieldInfo f, bool script)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly) return false;
			if (script && (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) return false;
			return SavedType(f.FieldType, true);
		}

		static bool SavedType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return t.IsSerializable || t.Assembly == typeof(Object).Assembly;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && SavedType(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollection && SavedType(t.GetGenericArguments()[0], false);
			return SerializableClass(t);
		}

		static bool SerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System");
		}

		/// The serializer's rule for a new script: a saved field of a [Serializable] class, a List or an array is never
		/// null (an empty one is made), and the same inside those classes.
		static void FillNulls(object obj, int depth)
		{
			// Filling stops past depth 7 here, sooner than the engine serializer's depth limit of
			// 10, so deeper saved fields can stay null.
			if (depth > 7) return;
			for (Type t = obj.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSaved(f, true)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue(obj);
					if (v == null)
					{
						if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
						else if (SerializableClass(ft)) v = New(ft);
						if (v != null) f.SetValue(obj, v);
					}
					if (v != null && SerializableClass(ft)) FillNulls(v, depth + 1);
				}
		}

		static object New(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
		}
	}
}
