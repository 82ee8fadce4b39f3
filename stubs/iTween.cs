// Stand-in for the iTween animation library: MoveTo, MoveBy and ShakePosition, each done by an iTween
// component added to the moved object that moves it every Update (scaled Time.deltaTime), evenly over
// its time (easetype is not read), and then removes itself. MoveTo sends its "oncomplete" message to
// "oncompletetarget" (the moved object when not given) when the move ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	private enum Kind { MoveTo, MoveBy, Shake }

	private Kind kind;
	private float time = 1f;
	private float elapsed;
	private bool begun;
	private bool done;

	// MoveTo: the end (an axis left out of the hash keeps its start value); the start is taken on the first Update.
	private bool isLocal;
	private bool hasX, hasY, hasZ;
	private Vector3 start, end;
	private string onComplete;
	private GameObject onCompleteTarget;

	// MoveBy: the whole offset; moved so far. ShakePosition: the largest offset; the offset now applied.
	private Vector3 amount;
	private Vector3 applied;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			h[args[i]] = args[i + 1];
		}
		if (args.Length % 2 != 0) {
			Debug.LogError("iTween.Hash: odd number of arguments");
		}
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tw = Add(target, Kind.MoveTo, args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f);
		tw.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		tw.hasX = args.ContainsKey("x");
		tw.hasY = args.ContainsKey("y");
		tw.hasZ = args.ContainsKey("z");
		tw.end = new Vector3(tw.hasX ? Convert.ToSingle(args["x"]) : 0f, tw.hasY ? Convert.ToSingle(args["y"]) : 0f, tw.hasZ ? Convert.ToSingle(args["z"]) : 0f);
		tw.onComplete = args["oncomplete"] as string;
		tw.onCompleteTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		Add(target, Kind.MoveBy, time).amount = amount;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		Add(target, Kind.Shake, time).amount = amount;
	}

	private static iTween Add(GameObject target, Kind kind, float time) {
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.time = time;
		return tw;
	}

	void Update() {
		if (done) {
			return;
		}
		if (!begun) {
			begun = true;
			start = isLocal ? transform.localPosition : transform.position;
			end = new Vector3(hasX ? end.x : start.x, hasY ? end.y : start.y, hasZ ? end.z : start.z);
		}
		elapsed += Time.deltaTime;
		float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		switch (kind) {
		case Kind.MoveTo:
			if (isLocal) {
				transform.localPosition = Vector3.Lerp(start, end, f);
			} else {
				transform.position = Vector3.Lerp(start, end, f);
			}
			break;
		case Kind.MoveBy:
			Vector3 now = amount * f;
			transform.position = transform.position + (now - applied);
			applied = now;
			break;
		case Kind.Shake:
			Vector3 shake = f < 1f ? new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) * (1f - f) : Vector3.zero;
			transform.position = transform.position + (shake - applied);
			applied = shake;
			break;
		}
		if (f >= 1f) {
			done = true;
			Destroy(this);
			if (kind == Kind.MoveTo && !string.IsNullOrEmpty(onComplete) && onCompleteTarget != null) {
				onCompleteTarget.SendMessage(onComplete);
			}
		}
	}
}
