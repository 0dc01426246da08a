// Stand-in for iTween, which no package registry serves: a small working replacement with the calls
// the scripts make (Hash, ValueTo, MoveTo, ScaleTo) and the four ease types they use. Each tween is a
// component on its object that runs on the frame's simulated time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad, easeInOutSine, easeOutSine, easeInSine }

	string kind;
	Hashtable args;
	float elapsed, delay, duration;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Begin(target, "value", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Begin(target, "move", args); }
	public static void MoveTo(GameObject target, Vector3 position, float time) { Begin(target, "move", Hash("position", position, "time", time)); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Begin(target, "scale", Hash("scale", scale, "time", time)); }

	static void Begin(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay");
		// A missing time gives 0 here, so Update sets t to 1 on the first frame past the delay and
		// the tween ends at once; iTween itself falls back to one second.
		tween.duration = Number(args, "time");
	}

	static float Number(Hashtable args, string key) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0; }

	public static float Ease(object easeType, float t)
	{
		// An easetype given as a string, or left out, eases linearly here; iTween accepts ease
		// names as strings and otherwise uses easeOutExpo.
		if (!(easeType is EaseType)) return t;
		switch ((EaseType)easeType)
		{
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			default: return 1 - (float)Math.Cos(t * Math.PI / 2);
		}
	}

	void Update()
	{
		if (args == null) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			if (kind == "move") { from = transform.position; to = (Vector3)args["position"]; }
			else if (kind == "scale") { from = transform.localScale; to = (Vector3)args["scale"]; }
			else { from = new Vector3(Number(args, "from"), 0, 0); to = new Vector3(Number(args, "to"), 0, 0); }
		}
		float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
		Vector3 now = from + (to - from) * Ease(args["easetype"], t);
		if (kind == "move") transform.position = now;
		else if (kind == "scale") transform.localScale = now;
		else
		{
			GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			receiver.SendMessage((string)args["onupdate"], now.x, SendMessageOptions.DontRequireReceiver);
		}
		if (t >= 1) { args = null; Destroy(this); }
	}
}
