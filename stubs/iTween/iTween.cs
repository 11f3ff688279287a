// Stand-in for the iTween tween library: MoveTo, ScaleTo, RotateTo, ValueTo and Hash. Each tween is an iTween
// component on the tweened object that moves the value over its "time" in seconds (linear, whatever the easetype),
// sends "onupdate" each frame with the value and "oncomplete" at the end (to their "...target" objects, else the
// tweened object), then removes itself. Keys are matched without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Rotate, Value }

	Kind kind;
	Hashtable args;
	bool isLocal;
	float time;
	float elapsed;
	Vector3 from, to;
	Quaternion fromRotation, toRotation;
	float fromValue, toValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args);
	}

	static void Launch(GameObject go, Kind kind, Hashtable args)
	{
		// A new move, scale or rotation replaces the one of the same kind running on the object.
		if (kind != Kind.Value)
		{
			foreach (iTween old in go.GetComponents<iTween>())
			{
				if (old.kind == kind && old.enabled)
				{
					old.enabled = false;
					Destroy(old);
				}
			}
		}
		iTween tw = go.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.isLocal = args["islocal"] is bool && (bool)args["islocal"];
		tw.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (kind == Kind.Value)
		{
			tw.fromValue = Convert.ToSingle(args["from"]);
			tw.toValue = Convert.ToSingle(args["to"]);
			return;
		}
		tw.from = tw.Current();
		tw.to = tw.from;
		object whole = args[kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation"];
		if (whole is Vector3) tw.to = (Vector3)whole;
		if (args.Contains("x")) tw.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tw.to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tw.to.z = Convert.ToSingle(args["z"]);
		if (kind == Kind.Rotate)
		{
			tw.fromRotation = tw.isLocal ? go.transform.localRotation : go.transform.rotation;
			tw.toRotation = Quaternion.Euler(tw.to);
		}
	}

	Vector3 Current()
	{
		if (kind == Kind.Scale) return transform.localScale;
		if (kind == Kind.Rotate) return (isLocal ? transform.localRotation : transform.rotation).eulerAngles;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		object value;
		if (kind == Kind.Value)
		{
			value = fromValue + (toValue - fromValue) * t;
		}
		else if (kind == Kind.Rotate)
		{
			Quaternion q = Quaternion.Slerp(fromRotation, toRotation, t);
			if (isLocal) transform.localRotation = q;
			else transform.rotation = q;
			value = q.eulerAngles;
		}
		else
		{
			Vector3 v = from + (to - from) * t;
			if (kind == Kind.Scale) transform.localScale = v;
			else if (isLocal) transform.localPosition = v;
			else transform.position = v;
			value = v;
		}
		Send("onupdate", value);
		if (t >= 1f)
		{
			enabled = false;
			Destroy(this);
			Send("oncomplete", args["oncompleteparams"]);
		}
	}

	void Send(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject;
		if (target == null) target = gameObject;
		if (value == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
