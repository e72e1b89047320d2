// Replaces iTween, the tweening library: MoveTo, MoveAdd, ScaleTo, PunchPosition over game time, then the oncomplete message.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types exist here; iTween's own EaseType has many more, such as easeInQuad
	/// and spring.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeInOutSine,
		easeOutExpo
	}

	enum Kind
	{
		MoveTo,
		MoveAdd,
		ScaleTo,
		PunchPosition
	}

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	EaseType easeType = EaseType.easeOutExpo;
	bool isLocal;
	Space space = Space.Self;
	Vector3 from;
	Vector3 to;
	Vector3 done;
	float elapsed;
	bool running;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveTo);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.MoveAdd);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.ScaleTo);
	}

	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.PunchPosition);
	}

	// A new tween stops the older one of the same kind (moving, scaling, punching) on that object.
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (Family(old.kind) == Family(kind))
			{
				old.enabled = false;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		// Keys such as looptype, onstart and onupdate are ignored here, while iTween reads them.
		if (args.Contains("time"))
			tween.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay"))
			tween.delay = System.Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype"))
			tween.easeType = (EaseType)args["easetype"];
		if (args.Contains("islocal"))
			tween.isLocal = (bool)args["islocal"];
		if (args.Contains("space"))
			tween.space = (Space)args["space"];
	}

	static int Family(Kind k)
	{
		return k == Kind.MoveAdd ? (int)Kind.MoveTo : (int)k;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (!running)
		{
			if (elapsed < delay)
				return;
			elapsed -= delay;
			Begin();
		}
		float t = time > 0f ? System.Math.Min(elapsed / time, 1f) : 1f;
		Apply(t);
		if (t < 1f)
			return;
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	// Takes the start values when the tween starts (after its delay), as the library does.
	void Begin()
	{
		running = true;
		switch (kind)
		{
		case Kind.MoveTo:
			from = isLocal ? transform.localPosition : transform.position;
			// Only a Vector3 under position is read here; iTween also takes a Transform there, or
			// separate x, y and z values.
			to = (Vector3)args["position"];
			break;
		case Kind.ScaleTo:
			from = transform.localScale;
			to = (Vector3)args["scale"];
			break;
		default:
			// Only the x, y and z keys are read here; iTween's MoveAdd and PunchPosition also take
			// a Vector3 under amount.
			to = new Vector3(Amount("x"), Amount("y"), Amount("z"));
			break;
		}
		if (args.Contains("speed"))
			time = Vector3.Distance(from, to) / System.Convert.ToSingle(args["speed"]);
	}

	float Amount(string axis)
	{
		return args.Contains(axis) ? System.Convert.ToSingle(args[axis]) : 0f;
	}

	void Apply(float t)
	{
		switch (kind)
		{
		case Kind.MoveTo:
			Vector3 p = from + (to - from) * Ease(t);
			if (isLocal)
				transform.localPosition = p;
			else
				transform.position = p;
			break;
		case Kind.ScaleTo:
			transform.localScale = from + (to - from) * Ease(t);
			break;
		case Kind.MoveAdd:
			Step(to * Ease(t));
			break;
		case Kind.PunchPosition:
			Step(to * Punch(t));
			break;
		}
	}

	// Moves by the change of the offset since the last frame, so other movers of the object still count.
	void Step(Vector3 offset)
	{
		transform.Translate(offset - done, space);
		done = offset;
	}

	float Ease(float t)
	{
		switch (easeType)
		{
		case EaseType.linear:
			return t;
		case EaseType.easeInOutSine:
			return (float)(0.5 - 0.5 * System.Math.Cos(System.Math.PI * t));
		default:
			return t >= 1f ? 1f : (float)(1.0 - System.Math.Pow(2.0, -10.0 * t));
		}
	}

	// A shake that dies away and ends where it began.
	static float Punch(float t)
	{
		if (t <= 0f || t >= 1f)
			return 0f;
		return (float)(System.Math.Pow(2.0, -10.0 * t) * System.Math.Sin(t * 2.0 * System.Math.PI / 0.3));
	}
}
