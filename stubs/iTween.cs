// Stand-in for iTween: a small working replacement of the tweens the scripts start. Each tween is a
// component on the tweened object and runs on the engine's frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInSine }

	Hashtable _args;
	string _kind;
	Vector3 _start;
	float _elapsed;
	bool _stopped;

	public static Hashtable Hash(params object[] pArgs)
	{
		Hashtable pHash = new Hashtable();
		for (int i = 0; i < pArgs.Length; i += 2)
			pHash[pArgs[i]] = pArgs[i + 1];
		return pHash;
	}

	// onupdate gets the value every frame; onupdate and oncomplete go to their targets, else to the
	// tweened object.
	public static void ValueTo(GameObject pTarget, Hashtable pArgs) { Launch(pTarget, pArgs, "value"); }
	public static void ScaleTo(GameObject pTarget, Hashtable pArgs) { Launch(pTarget, pArgs, "scale"); }
	public static void MoveTo(GameObject pTarget, Hashtable pArgs) { Launch(pTarget, pArgs, "position"); }
	public static void ShakePosition(GameObject pTarget, Hashtable pArgs) { Launch(pTarget, pArgs, "amount"); }

	static void Launch(GameObject pTarget, Hashtable pArgs, string pKind)
	{
		iTween pTween = pTarget.AddComponent<iTween>();
		pTween._args = pArgs;
		pTween._kind = pKind;
		Transform pTransform = pTarget.transform;
		pTween._start = pKind == "scale" ? pTransform.localScale : pKind == "amount" && true.Equals(pArgs["islocal"]) ? pTransform.localPosition : pTransform.position;
	}

	public static void Stop(GameObject pTarget)
	{
		foreach (iTween pTween in pTarget.GetComponents<iTween>())
		{
			pTween._stopped = true;
			Destroy(pTween);
		}
	}

	float Number(string pKey, float pDefault)
	{
		return _args.Contains(pKey) ? System.Convert.ToSingle(_args[pKey]) : pDefault;
	}

	float Ease(float t)
	{
		// An easetype given as a string falls back to linear here; iTween also accepts ease names
		// as strings.
		switch (_args["easetype"] is EaseType ? (EaseType)_args["easetype"] : EaseType.linear)
		{
		case EaseType.easeOutBack:
			t -= 1;
			return t * t * (2.70158f * t + 1.70158f) + 1;
		case EaseType.easeInSine:
			return 1 - Mathf.Cos(t * Mathf.PI / 2);
		}
		return t;
	}

	void Send(string pKey, object pValue)
	{
		if (_args.Contains(pKey))
			((GameObject)(_args[pKey + "target"] ?? gameObject)).SendMessage((string)_args[pKey], pValue);
	}

	void Update()
	{
		if (_stopped)
			return;
		_elapsed += Time.deltaTime;
		// A speed argument is ignored here; iTween can take the duration from speed instead of
		// time.
		float t = (_elapsed - Number("delay", 0)) / Number("time", 1);
		if (t < 0)
			return;
		t = Mathf.Clamp01(t);
		float e = Ease(t);
		if (_kind == "value")
			Send("onupdate", Number("from", 0) + (Number("to", 0) - Number("from", 0)) * e);
		else if (_kind == "scale")
			transform.localScale = _start + ((Vector3)_args["scale"] - _start) * e;
		else if (_kind == "position")
			transform.position = _start + ((Vector3)_args["position"] - _start) * e;
		else
		{
			// Shakes by a shrinking amount, back to the start at the end.
			Vector3 pAmount = (Vector3)_args["amount"] * (1 - t);
			Vector3 pShaken = _start + new Vector3(Random.Range(-pAmount.x, pAmount.x), Random.Range(-pAmount.y, pAmount.y), Random.Range(-pAmount.z, pAmount.z));
			if (true.Equals(_args["islocal"]))
				transform.localPosition = pShaken;
			else
				transform.position = pShaken;
		}
		if (t < 1)
			return;
		_stopped = true;
		Destroy(this);
		// oncompleteparams is ignored and null is sent, unlike iTween, which passes
		// oncompleteparams.
		Send("oncomplete", null);
	}
}
