// Working replacement for the asset-store tween library iTween and the game's iTweenExtention
// helper: each tween is a component on its target, moved by the engine's frame loop.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public delegate void iTweenAction(GameObject target, Hashtable args);

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInOutQuad, easeInOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutBounce }
	public enum LoopType { none, loop, pingPong }

	Action<float> apply;
	Action onDone;
	float delay, duration, elapsed;
	EaseType ease;
	LoopType loop;
	bool begun;
	string kind;
	Func<Action<float>> begin;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Get(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	/// <summary>Adds the tween; begin captures the start values when the delay is over.</summary>
	static void Launch(GameObject target, Hashtable args, Func<Action<float>> begin, string kind = null)
	{
		var tween = target.AddComponent<iTween>();
		tween.begin = begin;
		tween.kind = kind;
		tween.delay = Get(args, "delay", 0);
		tween.duration = Get(args, "time", 1);
		// Defaults to linear, where iTween defaults to easeOutExpo; iTween also accepts an
		// easetype or looptype given as a string, which fails this cast.
		tween.ease = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		// Only an Action under this key runs at the end; an oncomplete method name, as iTween
		// uses, is ignored.
		tween.onDone = args["oncomplete_action"] as Action;
	}

	static Action<float> Between(Vector3 from, Vector3 to, Action<Vector3> set)
	{
		return t => set(t == 1 ? to : from + (to - from) * t);
	}

	static Vector3 Target(Hashtable args, Vector3 current)
	{
		if (args.Contains("position")) return (Vector3)args["position"];
		return new Vector3(Get(args, "x", current.x), Get(args, "y", current.y), Get(args, "z", current.z));
	}

	static Vector3 Amount(Hashtable args)
	{
		return new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Launch(target, args, () => local
			? Between(tr.localPosition, Target(args, tr.localPosition), v => tr.localPosition = v)
			: Between(tr.position, Target(args, tr.position), v => tr.position = v), "MoveTo");
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Launch(target, args, () => Between(tr.localPosition, tr.localPosition + Amount(args), v => tr.localPosition = v));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Launch(target, args, () => Between(tr.localScale, (Vector3)args["scale"], v => tr.localScale = v), "ScaleTo");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void ScaleAdd(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Launch(target, args, () => Between(tr.localScale, tr.localScale + Amount(args), v => tr.localScale = v));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Get(args, "from", 0), to = Get(args, "to", 0);
		string method = (string)args["onupdate"];
		Launch(target, args, () => t => Engine.SendMessage(target, method, t == 1 ? to : from + (to - from) * t));
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 amount = Amount(args);
		Launch(target, args, () => {
			Vector3 start = tr.localPosition;
			// Shakes x and y by the full amount every frame, whereas iTween's shake diminishes
			// over the time.
			return t => tr.localPosition = t >= 1 ? start : start + new Vector3(
				UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), 0);
		});
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) {
			begun = true;
			// A move or scale that starts stops the running one of its kind on the object.
			foreach (var other in gameObject.components.OfType<iTween>().ToList()) {
				if (other != this && other.begun && kind != null && other.kind == kind) Destroy(other);
			}
			apply = begin();
		}
		float t = duration <= 0 ? 1 : (elapsed - delay) / duration;
		if (loop == LoopType.none && t >= 1) {
			apply(1);
			Destroy(this);
			onDone?.Invoke();
			return;
		}
		if (loop == LoopType.pingPong) {
			t %= 2;
			if (t > 1) t = 2 - t;
		} else {
			t %= 1;
		}
		apply(Ease(ease, t));
	}

	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (type) {
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeInOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
		case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
		case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
		case EaseType.easeInOutBack:
			t *= 2;
			if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
			t -= 2;
			return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
		case EaseType.easeOutBounce:
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default: return t;
		}
	}
}

public static class iTweenExtention
{
	/// <summary>Plays the first tween, then the second when the first has ended.</summary>
	public static void SerialPlay(GameObject target, iTweenAction first, Hashtable firstArgs, iTweenAction second, Hashtable secondArgs)
	{
		firstArgs["oncomplete_action"] = (Action)(() => second(target, secondArgs));
		first(target, firstArgs);
	}
}
