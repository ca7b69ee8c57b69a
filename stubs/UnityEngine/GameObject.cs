// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_AssetRoot;
		internal bool m_KeepOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.objects.Add(this);
		}

		// Used by Instantiate: the copied Transform is attached afterwards.
		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// The tag and layer accept any value here, whereas Unity rejects a tag not defined in the
		/// project's tag list and a layer outside 0 to 31 with an error.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get {
				for (Transform t = m_Transform; !(t is null); t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}

		internal bool IsAsset
		{
			get {
				for (Transform t = m_Transform; !(t is null); t = t.m_Parent) if (t.m_GameObject.m_AssetRoot) return true;
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is Behaviour b) {
				Engine.behaviours.Add(b);
				Engine.Refresh(b);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components) if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			foreach (Component c in m_Components) if (c is T t) list.Add(t);
			foreach (Transform child in m_Transform.m_Children)
				if (includeInactive || child.m_GameObject.m_ActiveSelf) child.m_GameObject.CollectInChildren(list, includeInactive);
		}

		internal void CollectTree(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectTree(list);
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, false, null); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, true, value); }

		// Active scene objects only.
		public static GameObject Find(string name)
		{
			// Only an exact match of the whole name is found here, while Unity also accepts a
			// hierarchy path with '/' separators.
			foreach (GameObject go in Engine.objects)
				if (!go.m_Destroyed && go.name == name && !go.IsAsset && go.activeInHierarchy) return go;
			return null;
		}
	}
}
