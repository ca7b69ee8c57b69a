// Stand-in for iTween: MoveTo, RotateTo and ValueTo run linearly over "time" after "delay" (scaled time);
// easeType is accepted and ignored. Each tween is a component on the target that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Value }

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	bool started;
	bool stopped;
	bool isLocal;
	Vector3 fromVector;
	Vector3 toVector;
	float fromValue;
	float toValue;
	string onUpdate;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) {
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable hashTable = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) hashTable.Add(args[i], args[i + 1]);
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		// Keys in any case ("easeType" / "easetype"), as iTween unifies them.
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args) clean[entry.Key.ToString().ToLower()] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		// Only time, delay, islocal and onupdate are read at launch. Other keys that iTween
		// honours, such as oncomplete, looptype and speed, do nothing here.
		if (clean.Contains("time")) tween.time = Convert.ToSingle(clean["time"]);
		if (clean.Contains("delay")) tween.delay = Convert.ToSingle(clean["delay"]);
		tween.isLocal = clean.Contains("islocal") && Convert.ToBoolean(clean["islocal"]);
		tween.onUpdate = clean["onupdate"] as string;
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t);
		if (t >= 1f) Dispose();
	}

	// Start values are taken when the delay is over, as iTween does.
	void Begin()
	{
		started = true;
		if (kind == Kind.Move) {
			fromVector = isLocal ? transform.localPosition : transform.position;
			// position must be a Vector3, and RotateTo reads no rotation key, only x, y and z,
			// whereas iTween also accepts a Transform for position and a rotation target.
			toVector = args.Contains("position") ? (Vector3)args["position"] : fromVector;
			ReadAxes();
		} else if (kind == Kind.Rotate) {
			fromVector = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			toVector = fromVector;
			ReadAxes();
		} else {
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
		}
	}

	void ReadAxes()
	{
		if (args.Contains("x")) toVector.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) toVector.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) toVector.z = Convert.ToSingle(args["z"]);
	}

	void Apply(float t)
	{
		if (kind == Kind.Value) {
			float value = t >= 1f ? toValue : fromValue + (toValue - fromValue) * t;
			if (onUpdate != null) gameObject.SendMessage(onUpdate, value);
			return;
		}
		Vector3 v = t >= 1f ? toVector : fromVector + (toVector - fromVector) * t;
		if (kind == Kind.Move) {
			if (isLocal) transform.localPosition = v; else transform.position = v;
		} else {
			if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v;
		}
	}
}
