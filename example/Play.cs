/*
 * Drives the built scenes from typed text commands. Start resets Host, registers every scene and
 * loads Title; each Command line is then split into words and dispatched. call finds an active
 * component by type name and invokes a method by reflection, first requiring that a shown button
 * naming that handler exists, if any button names it. press holds a player's touch, center scrolls
 * a fighter list, and wait runs frames. Each frame steps Host and then runs Contacts to deliver
 * hits. Failures become one "error:" or "exception:" output line instead of ending the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// What the engine and the player do around the scripts: typed commands, frames, physics contacts, the screen.
public static class Play
{
	public static void Start()
	{
		Host.Reset();
		Scenes.RegisterAll();
		Host.LoadScene("Title");
	}

	public static bool IsComment(string line)
	{
		// Blank lines, and lines whose first non-space character is #, count as comments and are
		// echoed unchanged.
		return line.Trim().Length == 0 || line.TrimStart().StartsWith("#");
	}

	public static void Command(string line)
	{
		if (IsComment(line)) { Host.Out.WriteLine(line); return; }
		// A null separator splits on any whitespace and drops empty entries. w[0] always exists,
		// because blank lines returned above.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "call": Call(w); break;
				case "press": Press(Int(w, 1), Num(w, 2)); break;
				case "center": Center(Int(w, 1), Int(w, 2)); break;
				case "wait": Run(Num(w, 1)); break;
				case "key": Host.PressKey(Key(Arg(w, 1))); Frame(); break;
				case "seed": UnityEngine.Random.InitState(Int(w, 1)); break;
				case "show": Show(); break;
				default: throw new CommandError("unknown command " + w[0]);
			}
		}
		catch (CommandError e) { Host.Out.WriteLine("error: " + e.Message); }
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Once the TargetInvocationException wrappers that Invoke adds are peeled off, only
			// the first stack frame is kept. A null StackTrace adds no second line.
			string stack = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Host.Out.WriteLine("exception: " + e.GetType().FullName + ": " + e.Message + (stack.Length > 0 ? "\n  " + stack : ""));
		}
	}

	class CommandError : Exception { public CommandError(string why) : base(why) { } }

	static string Arg(string[] w, int i)
	{
		// The index is reported as given, so "press 1" fails with "missing argument 2 of press".
		if (i >= w.Length) throw new CommandError("missing argument " + i + " of " + w[0]);
		return w[i];
	}

	static int Int(string[] w, int i)
	{
		int v;
		// With the invariant culture, "+3" and "-3" parse while "3.0" does not.
		if (!int.TryParse(Arg(w, i), NumberStyles.Integer, CultureInfo.InvariantCulture, out v)) throw new CommandError("not a number: " + w[i]);
		return v;
	}

	static float Num(string[] w, int i)
	{
		float v;
		// With the invariant culture, "1.5" parses with a dot and "1,5" fails on any machine.
		if (!float.TryParse(Arg(w, i), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) throw new CommandError("not a number: " + w[i]);
		return v;
	}

	static KeyCode Key(string name)
	{
		KeyCode key;
		// Enum.TryParse ignores case here and also accepts numeric strings, so IsDefined rejects
		// numbers that name no KeyCode.
		if (!Enum.TryParse(name, true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) throw new CommandError("no key " + name);
		return key;
	}

	static IEnumerable<GameObject> Active()
	{
		// ToList snapshots the active objects, so objects created or destroyed while a caller
		// loops over them do not break the enumeration.
		return Host.SceneObjects.Where(o => o != null && o.activeInHierarchy).ToList();
	}

	static bool IsType(Type t, string name)
	{
		// Matches by simple name anywhere up the base chain, so a base-class name finds any
		// component deriving from it.
		for (; t != null; t = t.BaseType) if (t.Name == name) return true;
		return false;
	}

	static Component Find(string typeName)
	{
		// The first match in SceneObjects order wins, and inactive objects are skipped.
		foreach (GameObject o in Active())
			foreach (Component c in o.GetComponents<Component>())
				if (c != null && IsType(c.GetType(), typeName)) return c;
		throw new CommandError("no active " + typeName + " in scene " + SceneManager.GetActiveScene().name);
	}

	static void Call(string[] w)
	{
		Component c = Find(Arg(w, 1));
		string name = Arg(w, 2);
		// At most one argument is passed: any words after the third set argc to 1, and only w[3]
		// is used.
		int argc = w.Length > 3 ? 1 : 0;
		MethodInfo m = null;
		// The search stops at the most derived type declaring a match. If several overloads there
		// have the same name and count, the first one returned wins.
		for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
			m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
		if (m == null) throw new CommandError(c.GetType().Name + " has no method " + name + " taking " + argc + " argument(s)");
		// Buttons are collected from all scene objects, shown or not, and Tap then decides whether
		// any of them is usable.
		List<GameObject> buttons = Host.SceneObjects.Where(o => o.GetComponent<ClickTarget>() != null && o.GetComponent<ClickTarget>().Calls(c, name)).ToList();
		object[] args = argc == 0 ? new object[0] : new object[] { Convert(w[3], m.GetParameters()[0].ParameterType, c, buttons) };
		// When no button names the handler, the method runs without this check, so methods reached
		// only from scripts stay callable.
		if (buttons.Count > 0) Tap(buttons, args.FirstOrDefault() as GameObject, c.GetType().Name + "." + name);
		m.Invoke(c, args);
		Frame();
	}

	/// <summary>A click reaches a button (the GameObject argument, when given) only when it is shown with its collider on.</summary>
	static void Tap(List<GameObject> buttons, GameObject tapped, string handler)
	{
		// With a GameObject argument, only that exact object counts. A call naming list entry "3"
		// therefore needs entry 3 itself to be shown.
		if (tapped != null) buttons = buttons.Where(b => b == tapped).ToList();
		// A shown button with no BoxCollider also counts as clickable.
		if (buttons.Any(b => b.activeInHierarchy && (b.GetComponent<BoxCollider>() == null || b.GetComponent<BoxCollider>().enabled))) return;
		// The list can only be empty here after the tapped filter, so tapped is non-null on this
		// path.
		if (buttons.Count == 0) throw new CommandError(tapped.name + " is no button calling " + handler);
		throw new CommandError("button " + string.Join(", ", buttons.Select(PathOf)) + " (" + handler + ") is not shown or its collider is off");
	}

	static object Convert(string s, Type type, Component c, List<GameObject> buttons)
	{
		if (type == typeof(GameObject))
		{
			// Among buttons with that name, an active one is preferred. Without any, the
			// component's own subtree is searched for an active match, then every active scene
			// object.
			GameObject button = buttons.Where(o => o.name == s).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
			if (button != null) return button;
			GameObject own = Hierarchy(c.gameObject).FirstOrDefault(o => o.name == s && o.activeInHierarchy);
			GameObject go = own ?? Active().FirstOrDefault(o => o.name == s);
			if (go == null) throw new CommandError("no active GameObject " + s);
			return go;
		}
		try
		{
			// Enum names match regardless of case. Other types go through ChangeType with the
			// invariant culture, and any failure becomes a CommandError.
			if (type.IsEnum) return Enum.Parse(type, s, true);
			return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}
		catch (Exception) { throw new CommandError("cannot convert " + s + " to " + type.Name); }
	}

	static IEnumerable<GameObject> Hierarchy(GameObject go)
	{
		// Yields go itself first, then its descendants depth-first in child order.
		yield return go;
		foreach (Transform child in go.transform)
			foreach (GameObject o in Hierarchy(child.gameObject)) yield return o;
	}

	static PlayerInputManager Player(int n)
	{
		if (n != 1 && n != 2) throw new CommandError("player is 1 or 2");
		BattleManager bm = (BattleManager)Find("BattleManager");
		return n == 1 ? bm.player1InputManager : bm.player2InputManager;
	}

	static void Press(int n, float seconds)
	{
		GameObject touch = Player(n).gameObject;
		// OnPress true and then false, with the given seconds of frames between them and one frame
		// after. With 0 seconds, both messages arrive before any frame runs.
		touch.SendMessage("OnPress", true);
		Run(seconds);
		touch.SendMessage("OnPress", false);
		Frame();
	}

	static void Center(int n, int no)
	{
		if (n != 1 && n != 2) throw new CommandError("player is 1 or 2");
		GameObject view = GameObject.Find("Player" + n + "Select");
		if (view == null) throw new CommandError("no active Player" + n + "Select");
		List<Transform> entries = new List<Transform>();
		int index = 0;
		// The view's first child is skipped. The remaining children are entries named by
		// zero-based fighter index, so fighter 3 is the child named "2".
		foreach (Transform t in view.transform) if (index++ > 0) entries.Add(t);
		int at = entries.FindIndex(t => t.name == (no - 1).ToString());
		if (at < 0) throw new CommandError("no fighter " + no + " in Player" + n + "Select");
		for (int k = 0; k < entries.Count; k++)
		{
			Vector3 p = entries[k].localPosition;
			// Entries are restacked on y so the chosen one sits at 0. With at = 2, entry 0 goes to
			// y = 2, entry 2 to 0 and entry 4 to -2; x and z are kept.
			entries[k].localPosition = new Vector3(p.x, at - k, p.z);
		}
		UICenterOnChild center = view.GetComponent<UICenterOnChild>();
		// The centering callback is invoked directly when one is set, then half a second of frames
		// runs.
		if (center.onCenter != null) center.onCenter(entries[at].gameObject);
		Run(0.5f);
	}

	/// <summary>Frames for seconds of unscaled time, with physics' part after each.</summary>
	public static void Run(float seconds)
	{
		// The small subtraction stops a division that lands just above a whole number from adding
		// a frame. With a step of 0.02, 0.5 seconds gives 25 frames. Zero or negative seconds runs
		// no frames.
		int frames = Mathf.CeilToInt(seconds / Host.FrameStep - 0.0001f);
		for (int i = 0; i < frames; i++) Frame();
	}

	static void Frame()
	{
		// Contacts runs after Host.Step, so velocities set during the step turn into hits in that
		// same frame.
		Host.Step();
		Contacts();
	}

	/// <summary>A moving hitting Rigidbody strikes the opposing fighter's body (or the tutorial log), then stops.</summary>
	static void Contacts()
	{
		foreach (GameObject o in Active())
		{
			HitAttack hit = o.GetComponent<HitAttack>();
			Rigidbody rb = o.GetComponent<Rigidbody>();
			// Only objects with an enabled HitAttack and a Rigidbody moving at non-zero velocity
			// count.
			if (hit == null || !hit.enabled || rb == null || rb.velocity == Vector3.zero) continue;
			BattleManager bm = UnityEngine.Object.FindObjectOfType<BattleManager>();
			if (bm == null) continue;
			// An object tagged Player2 strikes player 1, and any other tag strikes player 2.
			PlayerInputManager other = o.tag == "Player2" ? bm.player1InputManager : bm.player2InputManager;
			GameObject struck = null;
			// The fighter's first mesh is struck if a fighter is present, otherwise the tutorial
			// animator's object. With neither, nothing is sent but the velocity is still zeroed.
			if (other.Sausage != null) struck = other.Sausage.GetComponent<SausageSetting>().mesh[0];
			else if (other.tutorialAnim != null) struck = other.tutorialAnim.gameObject;
			if (struck != null) o.SendMessage("OnCollisionEnter", new Collision(struck));
			// Zeroing the velocity makes each moving hitter strike once rather than on every
			// frame.
			rb.velocity = Vector3.zero;
		}
	}

	public static void Show()
	{
		Say("scene: " + SceneManager.GetActiveScene().name);
		Say("coins: " + PlayerData.Instance.Coin);
		// The music shown is the first looping, playing AudioSource with a clip among the active
		// objects.
		AudioSource bgm = Active().SelectMany(o => o.GetComponents<AudioSource>())
			.FirstOrDefault(a => a != null && a.loop && a.isPlaying && a.clip != null);
		Say("bgm: " + (bgm != null ? bgm.clip.name : "-"));
		Say("sounds: " + (Host.Sounds.Count > 0 ? string.Join(", ", Host.Sounds) : "-"));
		// Sounds are cleared after printing, so each show lists only the sounds played since the
		// previous one.
		Host.Sounds.Clear();
		foreach (GameObject o in Active())
		{
			UILabel label = o.GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(label.text))
				Say("label " + PathOf(o) + ": " + label.text.Replace("\n", "\\n"));
			UISprite sprite = o.GetComponent<UISprite>();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				// fill is printed with two decimals only when it is below 1, and "(off)" marks a
				// present but disabled collider.
				Say("sprite " + PathOf(o) + ": " + sprite.spriteName
					+ (sprite.fillAmount < 1f ? " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
					+ (box != null && !box.enabled ? " (off)" : ""));
			}
		}
	}

	static void Say(string s) { Host.Out.WriteLine(s); }

	static string PathOf(GameObject o)
	{
		string path = o.name;
		// Walks up the parents, so the path runs from the root down, as in "UI/Player1/HpGauge".
		for (Transform t = o.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
