// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// World values are the parent's world values plus the local ones (rotation composed, no scaling).
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Vector3? m_EulerHint;

		internal Transform() { }

		internal override void OnCloned()
		{
			m_Parent = null;
			m_Children = new List<Transform>();
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		// Local position, rotation and scale stay as they were set.
		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>
		/// worldPositionStays is never read. Local position, rotation and scale are kept, so the
		/// world values follow the new parent, whereas Unity with true adjusts the local values to
		/// keep the world ones.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_Parent)) return;
			for (Transform t = parent; !(t is null); t = t.m_Parent)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a Transform the child of itself or of its children."); return; }
			if (!(m_Parent is null)) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if (!(parent is null)) parent.m_Children.Add(this);
			Engine.RefreshTree(m_GameObject);
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		// Path of direct children ("a/b"); null when absent.
		public Transform Find(string n)
		{
			return FindPath(this, n.Split('/'), 0);
		}

		static Transform FindPath(Transform from, string[] parts, int i)
		{
			if (i == parts.Length) return from;
			foreach (Transform child in from.m_Children) {
				if (child.m_GameObject.name != parts[i]) continue;
				Transform found = FindPath(child, parts, i + 1);
				if (!(found is null)) return found;
			}
			return null;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }

		public Vector3 position
		{
			get { return m_Parent is null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
			set { m_LocalPosition = m_Parent is null ? value : value - m_Parent.position; }
		}

		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; m_EulerHint = null; }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		// The angles last set are given back (in 0..360), as Unity keeps them.
		public Vector3 localEulerAngles
		{
			get { return m_EulerHint ?? m_LocalRotation.eulerAngles; }
			set {
				m_LocalRotation = Quaternion.Euler(value);
				m_EulerHint = new Vector3(Quaternion.Wrap(value.x), Quaternion.Wrap(value.y), Quaternion.Wrap(value.z));
			}
		}

		public Vector3 eulerAngles
		{
			get { return m_Parent is null ? localEulerAngles : rotation.eulerAngles; }
			set {
				if (m_Parent is null) localEulerAngles = value;
				else rotation = Quaternion.Euler(value);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude < 1e-6f) return;
			rotation = Quaternion.LookRotation(dir);
		}
	}
}
