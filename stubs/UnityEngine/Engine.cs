// Stand-in for the Unity engine's player loop: the object registry, the lifecycle messages in
// the engine's order, coroutines, Invoke, delayed destruction and scene loading. The host calls
// Engine.Frame() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;
		static bool building;
		static float fixedClock;
		static int fixedStep;

		/// <summary>The scene now shown.</summary>
		public static string SceneName { get; private set; } = "";
		/// <summary>Told each scene name as it is loaded.</summary>
		public static Action<string> SceneLoaded;

		class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Forgets every object and timer: a fresh engine for the next start.</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			pendingScene = null; pendingOperation = null; building = false; fixedClock = 0;
			SceneName = "";
			Time.Reset();
			Input.Reset();
			Physics2D.Reset();
			global::LeanTween.cancelAll();
			AudioListener.volume = 1;
			Cursor.visible = true;
			Application.ResetQuit();
		}

		internal static IEnumerable<GameObject> Objects()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
		}
		public static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in Objects()) if (go.transform.parent == null) yield return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// ---- Lifecycle ----

		internal static void ComponentAdded(Component c)
		{
			if (building || !(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy || !objects.Contains(c.gameObject)) return;
			Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void WakeTree(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			go.awakened = true;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) Wake(mb);
				else if (c is Animator animator) animator.Rebind();
			foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		/// <summary>OnDisable down the tree; the root is sent it even though it is already switched off,
		/// as the engine reads activeSelf false during OnDisable.</summary>
		static void SleepTree(GameObject go, bool root = false)
		{
			if (go.destroyed || !go.active && !root) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray()) SleepTree(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (building || !objects.Contains(go)) return;
			bool now = go.activeInHierarchy;
			if (now && !was) WakeTree(go);
			else if (!now && was) SleepTree(go, true);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy || !mb.awoken) return;
			Call(mb, b.isEnabled ? "OnEnable" : "OnDisable");
		}

		// ---- Messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 1 ? new object[] { withArg ? Convert(arg, m.GetParameters()[0].ParameterType) : arg } : null;
			if (args != null && args[0] == null && m.GetParameters()[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (result is IEnumerator routine && m.ReturnType != typeof(void)) StartCoroutine(mb, routine);
			return result;
		}

		static object Convert(object arg, Type to)
		{
			if (arg == null || to.IsInstanceOfType(arg)) return arg;
			try { return System.Convert.ChangeType(arg, to); } catch (Exception) { return arg; }
		}

		internal static void CallMessage(MonoBehaviour mb, string name, object arg) { Call(mb, name, arg, true); }

		// ---- Coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			co.waitingOn = y;
			co.advancedFrame = Time.frameCount;
			co.advancedStep = fixedStep;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.waitingOn = StartCoroutine(co.owner, nested);
		}

		static bool Ready(Coroutine co, string phase)
		{
			object y = co.waitingOn;
			// A coroutine waits for the next fixed step or frame after the one that it yielded in.
			if (y is WaitForFixedUpdate) return phase == "fixed" && co.advancedStep < fixedStep;
			if (y is WaitForEndOfFrame) return phase == "end";
			if (phase != "update" || co.advancedFrame == Time.frameCount) return false;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is Coroutine child) return child.done;
			if (y is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunCoroutines(string phase)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); co.done = true; continue; }
				if (Ready(co, phase)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && which(co)) { co.done = true; coroutines.Remove(co); }
		}

		internal static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			return n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---- Destruction ----

		internal static void QueueDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) SleepTree(go);
				Teardown(go);
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.isEnabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				coroutines.RemoveAll(co => co.owner == (object)c);
			}
			else obj.destroyed = true;
		}

		static void Teardown(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Teardown(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); DestroyNow(d.Key); }
		}

		// ---- Scenes ----

		internal static void RequestScene(string name, AsyncOperation op)
		{
			if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: no builder is registered under that name.");
			pendingScene = name;
			pendingOperation = op;
		}

		/// <summary>Loads a scene at once: used by the host for the first scene.</summary>
		public static void LoadNow(string name)
		{
			foreach (GameObject root in Roots())
				if (!root.kept) DestroyNow(root);
			doomed.RemoveAll(d => d.Key.destroyed);
			SceneName = name;
			int first = objects.Count;
			building = true;
			try { builders[name](); }
			finally { building = false; }
			SceneLoaded?.Invoke(name);
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.transform.parent == null) WakeTree(go);
		}

		// ---- The frame ----

		/// <summary>Runs one frame of Time.deltaTime seconds in the engine's order.</summary>
		public static void Frame()
		{
			Time.BeginFrame();
			RunStarts();
			fixedClock += Time.deltaTime;
			while (fixedClock >= Time.fixedDeltaTime)
			{
				fixedClock -= Time.fixedDeltaTime;
				fixedStep++;
				Time.inFixed = true;
				Each("FixedUpdate");
				Physics2D.Step();
				Time.inFixed = false;
				RunCoroutines("fixed");
			}
			// Like the engine, a behaviour switched on during the physics step (a trigger message) is
			// started before the frame's Update.
			RunStarts();
			// The engine sends the frame's queued input events to OnGUI before Update; layout and
			// repaint draw nothing here.
			Each("OnGUI");
			Each("Update");
			RunInvokes();
			RunCoroutines("update");
			// Like the engine, the animators run their clips after Update, before LateUpdate.
			RunAnimators();
			// Like the engine, a behaviour enabled during Update is started before LateUpdate and the
			// end of the frame, though its first Update comes in the next frame.
			RunStarts();
			Each("LateUpdate");
			global::LeanTween.Tick();
			// Like the engine, the frame's queued destruction comes after LateUpdate, before the end of
			// the frame (rendering, then WaitForEndOfFrame).
			RunDestroys();
			RunCoroutines("end");
			if (pendingScene != null)
			{
				string name = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				// The requested scene is built at the end of the frame it was asked for, and an
				// asynchronous load is finished there too, without reading allowSceneActivation.
				// In Unity, LoadSceneAsync runs over later frames, and with allowSceneActivation
				// false it waits at 0.9 progress.
				LoadNow(name);
				if (op != null) op.Finish();
			}
			Input.EndFrame();
		}

		static void RunAnimators()
		{
			List<Animator> due = new List<Animator>();
			foreach (GameObject go in Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Animator a && a.isEnabled) due.Add(a);
			foreach (Animator a in due)
				if (!a.destroyed && a.isActiveAndEnabled) a.Tick(Time.deltaTime);
		}

		static void RunStarts()
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.started && mb.isEnabled && !mb.destroyed)
					{
						mb.started = true;
						Call(mb, "Start");
					}
			}
		}

		static void Each(string message)
		{
			// Like the engine, a behaviour enabled during this pass gets the message from the next
			// frame on.
			List<MonoBehaviour> due = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && mb.started && mb.isEnabled && !mb.destroyed)
						due.Add(mb);
			}
			foreach (MonoBehaviour mb in due)
				if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, message);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			if (!building) WakeTree(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.owner = copy;
				if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool engineState = t.Namespace == "UnityEngine";
					if (!engineState && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.Name == "owner" || f.Name == "awoken" || f.Name == "started") continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
			if (value is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object item in list) n.Add(CopyValue(item, map));
				return n;
			}
			if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(t);
				// Only the public fields of a nested serializable object are copied here; Unity
				// also copies its private fields marked with SerializeField.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (!f.IsInitOnly) f.SetValue(n, CopyValue(f.GetValue(value), map));
				return n;
			}
			// An object of a class not marked serializable is shared between the original and the
			// clone here. Unity does not serialize such a field, so in Unity the clone keeps the
			// value its own field initializer gives.
			return value;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; private set; }
		/// <summary>
		/// Progress jumps from 0 to 1 in this stub with nothing in between, while Unity reports the
		/// load's progress as it goes.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public bool allowSceneActivation = true;
		internal void Finish() { isDone = true; }
	}
}
