// Stand-in for the iTween tween library: MoveTo, RotateTo and ScaleTo driven by a Hashtable of
// "time", "easetype", "looptype" and "name". Each call adds an iTween component to its target that
// moves, turns or scales the transform each frame until the time is up, or for ever with pingPong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeOutElastic }
	public enum LoopType { none, pingPong }

	private char _kind;
	private Vector3 _from;
	private Vector3 _to;
	private float _time = 1f;
	private float _elapsed;
	private EaseType _easeType;
	private LoopType _loopType;

	public static void MoveTo(GameObject target, Hashtable args) {
		Add(target, args, 'm', target.transform.position);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Add(target, args, 'r', target.transform.eulerAngles);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Add(target, args, 's', target.transform.localScale);
	}

	private static void Add(GameObject target, Hashtable args, char kind, Vector3 from) {
		iTween tween = target.AddComponent<iTween>();
		tween._kind = kind;
		tween._from = from;
		tween._to = args.Contains("scale") ? (Vector3)args["scale"] : from;
		if (args.Contains("x")) tween._to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween._to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tween._to.z = Convert.ToSingle(args["z"]);
		if (args.Contains("time")) tween._time = Convert.ToSingle(args["time"]);
		if (args.Contains("easetype")) tween._easeType = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween._loopType = (LoopType)args["looptype"];
	}

	void Update() {
		_elapsed += Time.deltaTime;
		float t = _time > 0 ? _elapsed / _time : 1f;
		if (_loopType == LoopType.pingPong) {
			int lap = (int)Math.Floor(t);
			t = lap % 2 == 0 ? t - lap : 1f - (t - lap);
		} else if (t >= 1f) {
			t = 1f;
			Destroy(this);
		}
		Vector3 v = _from + (_to - _from) * Ease(t);
		if (_kind == 'm') transform.position = v;
		else if (_kind == 'r') transform.eulerAngles = v;
		else transform.localScale = v;
	}

	private float Ease(float t) {
		if (_easeType == EaseType.linear || t <= 0f || t >= 1f) return t;
		// Overshoots and settles: a decaying sine wave around the end value.
		return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
	}
}
