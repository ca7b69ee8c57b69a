using System;
using UnityEngine;

// What a scene's button calls when clicked, as its click target names it in the scene: "Component.method" handlers,
// space-separated. A copy of the button (a list entry) calls the same handlers.
public class ClickTarget : MonoBehaviour
{
	public string onClick;

	public bool Calls(Component c, string method)
	{
		string[] handlers = onClick.Split(' ');
		for (Type t = c.GetType(); t != null; t = t.BaseType)
			if (Array.IndexOf(handlers, t.Name + "." + method) >= 0) return true;
		return false;
	}
}
