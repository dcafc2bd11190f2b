// Stand-in for iTween, the tweening plug-in, which no registry serves here: the calls that the
// scripts make, with linear easing, driven by the engine stand-in's clock.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeInBack, easeOutBack, easeOutSine }

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveFrom (GameObject target, Hashtable args) => Tween (target, target.transform.localPosition, args, true);

	public static void MoveTo (GameObject target, Hashtable args) => Tween (target, target.transform.localPosition, args, false);

	public static void ScaleFrom (GameObject target, Hashtable args) => Tween (target, target.transform.localScale, args, true);

	public static void ValueTo (GameObject target, Hashtable args)
	{
		float from = Number (args, "from"), to = Number (args, "to");
		GameObject receiver = (GameObject) args["onupdatetarget"];
		Engine.Schedule (target, Number (args, "delay"), Number (args, "time"),
			p => receiver.SendMessage ((string) args["onupdate"], from * (1 - p) + to * p));
	}

	// A From tween puts the given value at once and brings it back to where it was; a To tween
	// goes from where it is when it starts to the given value.
	static void Tween (GameObject target, float[] vector, Hashtable args, bool from)
	{
		for (int i = 0; i < 2; i++) {
			string axis = i == 0 ? "x" : "y";
			if (!args.ContainsKey (axis))
				continue;
			int k = i;
			float? start = null;
			float end = Number (args, axis);
			if (from) {
				start = end;
				end = vector[k];
				vector[k] = start.Value;
			}
			Engine.Schedule (target, Number (args, "delay"), Number (args, "time"), p => {
				start ??= vector[k];
				vector[k] = start.Value * (1 - p) + end * p;
			});
		}
	}

	static float Number (Hashtable args, string key) => args.ContainsKey (key) ? Convert.ToSingle (args[key]) : 0;
}
