using System;
using UnityEngine;

// Small helpers the scene builders share: objects by slash path, components, labels and sprites.
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>The child at a slash path under parent, creating the missing parts.</summary>
	public static GameObject Child(GameObject parent, string path, bool active = true)
	{
		Transform t = parent.transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = t.Find(part);
			if (next == null) next = Obj(part, t.gameObject).transform;
			t = next;
		}
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T Comp<T>(GameObject parent, string path, bool active = true) where T : Component
	{
		return Add<T>(Child(parent, path, active));
	}

	public static UILabel Label(GameObject parent, string path, bool active = true)
	{
		return Comp<UILabel>(parent, path, active);
	}

	public static UISprite Sprite(GameObject parent, string path, bool active = true)
	{
		return Comp<UISprite>(parent, path, active);
	}

	/// <summary>A sprite button with the collider NGUI clicks through, calling the onClick handlers (ClickTarget).</summary>
	public static UISprite Button(GameObject parent, string path, string onClick, bool active = true)
	{
		UISprite s = Sprite(parent, path, active);
		Add<BoxCollider>(s.gameObject);
		if (onClick != null) Add<ClickTarget>(s.gameObject).onClick = onClick;
		return s;
	}
}
