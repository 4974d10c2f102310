// Working replacement of the iTween tween library: Hash, ValueTo (calling onupdate and oncomplete
// by name on the target), MoveTo (to a position, or along a path), Stop and FloatUpdate. A tween is
// a component on its target, so Stop ends them all; a new tween ends the target's older tweens of
// its kind (moves, or values with the same onupdate), and one of time 0 snaps.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from, to, start, duration;
	string onupdate, oncomplete, kind;
	Vector3 origin;
	Vector3[] points;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, args["onupdate"] as string);
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, "move");
		tween.origin = target.transform.position;
		tween.points = args.ContainsKey("path") ? (Vector3[])args["path"] : new[] { (Vector3)args["position"] };
	}

	static iTween Launch(GameObject target, Hashtable args, string kind)
	{
		foreach (iTween older in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) DestroyImmediate(older);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.start = Time.time;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		return tween;
	}

	public static void Stop()
	{
		foreach (iTween tween in Host.objects.SelectMany(g => g.components.OfType<iTween>()).ToList()) DestroyImmediate(tween);
	}

	// Moves current toward target by that part of the gap each second.
	public static float FloatUpdate(float current, float target, float speed)
	{
		return current + (target - current) * speed * Time.deltaTime;
	}

	void Update()
	{
		float t = duration <= 0f ? 1f : Mathf.Clamp01((Time.time - start) / duration);
		if (points != null)
		{
			float leg = t * points.Length;
			int i = Math.Min((int)leg, points.Length - 1);
			transform.position = Vector3.Lerp(i == 0 ? origin : points[i - 1], points[i], leg - i);
		}
		if (onupdate != null) gameObject.SendMessage(onupdate, Mathf.Lerp(from, to, t));
		if (t < 1f) return;
		GameObject target = gameObject;
		DestroyImmediate(this);
		if (oncomplete != null) target.SendMessage(oncomplete, null);
	}
}
