// Small working replacement of the iTween tweening library, written from the game's calls: MoveTo and ScaleTo
// with x, y, time, delay, easeType (easeInBack, easeOutBack) and oncomplete. Each tween is a component of its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	Hashtable args;
	bool scale, running;
	float elapsed;
	Vector3 from;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

	static void Launch(GameObject target, Hashtable args, bool scale) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	float Get(string key) { return args.Contains(key) ? (float)args[key] : 0; }

	void Update() {
		elapsed += Time.deltaTime;
		// A missing time finishes at once here; iTween defaults to one second.
		float delay = Get("delay"), time = Get("time");
		if(elapsed < delay) return;
		Vector3 now = scale ? transform.localScale : transform.position;
		if(!running) {
			from = now;
			running = true;
		}
		float t = time > 0 ? Math.Min((elapsed - delay) / time, 1) : 1;
		float eased = Ease(t);
		if(args.Contains("x")) now.x = from.x + (Get("x") - from.x) * eased;
		if(args.Contains("y")) now.y = from.y + (Get("y") - from.y) * eased;
		if(scale) transform.localScale = now;
		else transform.position = now;
		if(t < 1) return;
		Destroy(this);
		if(args.Contains("oncomplete"))
			((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
	}

	// Back easing: overshoots a little behind the start (in) or past the end (out).
	float Ease(float t) {
		const float s = 1.70158f;
		if((EaseType)args["easeType"] == EaseType.easeInBack)
			return t * t * ((s + 1) * t - s);
		t -= 1;
		return t * t * ((s + 1) * t + s) + 1;
	}
}
