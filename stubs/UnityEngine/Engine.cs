// Stand-in for the Unity engine (UnityEngine): the player loop (lifecycle, frames, destroy, scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string activeScene = "";
		internal static string pendingScene;
		internal static bool building;
		internal static int frame, phase, invokeSeq;
		internal static double time;
		internal static float deltaTime, unscaledDeltaTime, timeScale = 1f;

		internal class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string name;
			internal MethodInfo method;
			internal double due;
			internal int seq;
		}

		static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();

		// Found by name on the most-derived type that declares it, public or private, no parameters.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (lifecycle.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == 0 && !m.ContainsGenericParameters) { found = m; break; }
			lifecycle[(type, name)] = found;
			return found;
		}

		internal static object Call(Object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException ?? e);
				return null;
			}
		}

		static object CallByName(Behaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			return m == null ? null : Call(b, m, null);
		}

		// As Unity, an exception in a script is logged and the frame goes on.
		internal static void LogException(Exception e)
		{
			string where = "";
			if (e.StackTrace != null) {
				string first = e.StackTrace.Split('\n')[0].Trim();
				where = " (" + first + ")";
			}
			Debug.LogError(e.GetType().FullName + ": " + e.Message + where);
		}

		// Brings a behaviour's Awake / OnEnable / OnDisable state in line with its object and enabled flag.
		internal static void Refresh(Behaviour b)
		{
			if (building || b.m_Destroyed || b.m_GameObject is null) return;
			GameObject go = b.m_GameObject;
			bool active = !go.m_Destroyed && go.activeInHierarchy && !go.IsAsset;
			if (!active) {
				if (b.m_EnabledState) {
					b.m_EnabledState = false;
					CallByName(b, "OnDisable");
					b.EngineDisabled();
				}
				if (b.m_Active) {
					b.m_Active = false;
					StopCoroutines(b);
					CancelInvoke(b, null);
				}
				return;
			}
			b.m_Active = true;
			if (!b.m_Awoken) {
				b.m_Awoken = true;
				CallByName(b, "Awake");
				if (b.m_Destroyed || !go.activeInHierarchy) { Refresh(b); return; }
			}
			bool enable = b.enabled;
			if (enable && !b.m_EnabledState) {
				b.m_EnabledState = true;
				if (!b.m_Started) b.m_StartPending = true;
				CallByName(b, "OnEnable");
			} else if (!enable && b.m_EnabledState) {
				b.m_EnabledState = false;
				CallByName(b, "OnDisable");
				b.EngineDisabled();
			}
		}

		internal static void RefreshTree(GameObject root)
		{
			if (building) return;
			List<GameObject> tree = new List<GameObject>();
			root.CollectTree(tree);
			foreach (GameObject go in tree)
				foreach (Component c in go.m_Components.ToArray())
					if (c is Behaviour b) Refresh(b);
		}

		internal static void SendMessage(GameObject go, string name, bool hasValue, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray()) {
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = null;
				object[] args = null;
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (mi.Name != name || mi.ContainsGenericParameters) continue;
						ParameterInfo[] ps = mi.GetParameters();
						if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) {
							m = mi; args = new object[] { value }; break;
						}
						if (ps.Length == 0 && m == null) { m = mi; args = null; }
					}
				}
				if (m == null) continue;
				received = true;
				Call(c, m, args);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("Coroutine couldn't be started: routine is null."); return null; }
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine up to its next yield; a yielded IEnumerator runs nested.
		static void Advance(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					LogException(e);
					co.done = true;
					return;
				}
				if (co.done) return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.wait = y;
				co.waitFrame = frame;
				co.waitPhase = phase;
				if (y is WaitForSeconds w) co.resumeAt = time + w.m_Seconds - 1e-6;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			object y = co.wait;
			if (y is WaitForSeconds) return time >= co.resumeAt;
			if (y is WaitForEndOfFrame) return false;
			if (y is Coroutine c) return c.done;
			if (y is WWW www) return www.isDone;
			return frame > co.waitFrame;
		}

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine co in coroutines) if (ReferenceEquals(co.owner, owner)) co.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string name, float delay)
		{
			MethodInfo m = FindMethod(owner.GetType(), name);
			if (m == null) {
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { owner = owner, name = name, method = m, due = time + delay - 1e-6, seq = invokeSeq++ });
		}

		internal static void CancelInvoke(Behaviour owner, string name)
		{
			invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (name == null || e.name == name));
		}

		internal static void DestroyLater(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject go) {
				List<GameObject> tree = new List<GameObject>();
				go.CollectTree(tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_Components.ToArray())
						if (c is Behaviour b) Teardown(b);
				Transform parent = go.m_Transform.m_Parent;
				if (!(parent is null)) parent.m_Children.Remove(go.m_Transform);
				foreach (GameObject g in tree) {
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
				}
			} else if (obj is Component comp) {
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				if (comp is Behaviour b) Teardown(b);
				comp.m_GameObject.m_Components.Remove(comp);
				comp.m_Destroyed = true;
			} else {
				obj.m_Destroyed = true;
			}
		}

		static void Teardown(Behaviour b)
		{
			if (b.m_EnabledState) {
				b.m_EnabledState = false;
				CallByName(b, "OnDisable");
				b.EngineDisabled();
			}
			b.m_Active = false;
			StopCoroutines(b);
			CancelInvoke(b, null);
			if (b.m_Awoken) CallByName(b, "OnDestroy");
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.IsAsset && !go.m_KeepOnLoad) DestroyNow(go);
			activeScene = name;
			building = true;
			try {
				scenes[name]();
			} finally {
				building = false;
			}
			foreach (Behaviour b in behaviours.ToArray()) Refresh(b);
			Compact();
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.m_Destroyed);
			behaviours.RemoveAll(b => b.m_Destroyed);
			coroutines.RemoveAll(c => c.done);
			toDestroy.RemoveAll(o => !Object.IsAlive(o));
		}

		internal static void Step()
		{
			frame++;
			// Every frame lasts Host.FrameStep seconds here, whatever real time passes; Unity
			// measures each frame's real duration.
			unscaledDeltaTime = Host.FrameStep;
			deltaTime = Host.FrameStep * timeScale;
			time += deltaTime;
			Input.BeginFrame();

			phase = 1;
			foreach (Behaviour b in behaviours.ToArray()) {
				if (!b.m_StartPending || !b.m_EnabledState || b.m_Destroyed) continue;
				b.m_StartPending = false;
				b.m_Started = true;
				object r = CallByName(b, "Start");
				if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
			}

			// Only Update runs each frame here; FixedUpdate and LateUpdate, which Unity also
			// calls, are never called.
			phase = 2;
			foreach (Behaviour b in behaviours.ToArray())
				if (b.m_EnabledState && b.m_Started && !b.m_Destroyed) CallByName(b, "Update");

			phase = 3;
			List<InvokeEntry> due = invokes.FindAll(e => e.due <= time);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (InvokeEntry e in due) {
				if (!invokes.Remove(e)) continue;
				if (!e.owner.m_Destroyed) Call(e.owner, e.method, null);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co)) Advance(co);
			foreach (Behaviour b in behaviours.ToArray())
				if (b is Animator a && a.m_EnabledState && !a.m_Destroyed) a.Advance(deltaTime);

			phase = 4;
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.wait is WaitForEndOfFrame && (co.waitFrame < frame || co.waitPhase < 4)) Advance(co);
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
			Compact();
			Input.EndFrame();
			phase = 0;
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects) {
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			foreach (Coroutine co in coroutines) co.done = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			scenes.Clear();
			activeScene = "";
			pendingScene = null;
			building = false;
			frame = phase = invokeSeq = 0;
			time = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
		}
	}
}
