// Stand-in for the Unity engine (UnityEngine): Object (name, null semantics, Instantiate, Destroy, find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		internal static bool IsAlive(Object o) { return !(o is null) && !o.m_Destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !IsAlive(a), bNull = !IsAlive(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		// Engine-internal state of a copy is reset here (overridden by components).
		internal virtual void OnCloned() { }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, true, position, rotation); }

		public static void Destroy(Object obj) { Engine.DestroyLater(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go is null && target is Component c) go = c.m_GameObject;
			if (!IsAlive(go)) return;
			if (!(go.m_Transform.m_Parent is null)) {
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_KeepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// Active scene objects only (no assets, no inactive objects), derived types included.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects) {
				if (go.m_Destroyed || go.IsAsset || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot is null && original is Component oc) srcRoot = oc.m_GameObject;
			if (srcRoot is null) {
				// Other objects, such as a Material or a TextAsset, are copied field by field
				// here, so any reference they hold is shared with the original, whereas Unity's
				// Instantiate copies their serialized data.
				Object copy = original.ShallowCopy();
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}

			List<GameObject> sources = new List<GameObject>();
			srcRoot.CollectTree(sources);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			foreach (GameObject src in sources) {
				GameObject go = new GameObject(src.name, false);
				go.m_ActiveSelf = src.m_ActiveSelf;
				go.m_Tag = src.m_Tag;
				go.layer = src.layer;
				map[src] = go;
				foreach (Component c in src.m_Components) {
					// MemberwiseClone copies every field as is, private and non-serialized ones
					// included, while Unity's Instantiate copies only serialized fields and leaves
					// the others at their initial values.
					Component cc = (Component)c.ShallowCopy();
					cc.m_GameObject = go;
					cc.OnCloned();
					go.m_Components.Add(cc);
					if (cc is Transform t) go.m_Transform = t;
					map[c] = cc;
					copies.Add(cc);
				}
			}
			foreach (GameObject src in sources) {
				if (src == srcRoot) continue;
				Transform t = ((GameObject)map[src]).m_Transform;
				t.m_Parent = (Transform)map[src.m_Transform.m_Parent];
				t.m_Parent.m_Children.Add(t);
			}
			GameObject root = (GameObject)map[srcRoot];
			root.name = srcRoot.name + "(Clone)";
			root.m_Transform.m_LocalPosition = place ? position : srcRoot.m_Transform.position;
			root.m_Transform.m_LocalRotation = place ? rotation : srcRoot.m_Transform.rotation;
			root.m_Transform.m_EulerHint = null;
			foreach (Component c in copies) RemapFields(c, map);
			foreach (Component c in copies) if (c is Behaviour b) Engine.behaviours.Add(b);
			foreach (Component c in copies) if (c is Behaviour b) Engine.Refresh(b);
			return map[original];
		}

		// Fields of the game's (and other stand-ins') types that point inside the copied hierarchy are
		// pointed at the copies; arrays and lists are copied so that the copy owns its own.
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// An instance of a plain class held in a field stays shared between the
					// original and the copy, whereas Unity's serialization gives the copy its own
					// instance of a serializable class.
					if (f.FieldType.IsValueType || f.FieldType == typeof(string)) continue;
					object v = f.GetValue(c);
					if (v == null) continue;
					object n = Remap(v, map);
					if (!ReferenceEquals(n, v)) f.SetValue(c, n);
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!(o is null)) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a && a.Rank == 1) {
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v) copy.Add(item is Object ? Remap(item, map) : item);
				return copy;
			}
			return v;
		}

		internal static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine";
		}
	}
}
