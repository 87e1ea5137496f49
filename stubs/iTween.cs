// Stand-in for the iTween tweening plug-in and its iGUI and audio extensions (iTween, iTweeniGUI,
// iTweenExtensions, EaseType): each tween is a component on the GameObject it moves, advanced every frame
// with its named ease; the values it starts from are taken when its delay ends.
using System;
using System.Collections;
using UnityEngine;

public enum EaseType { easeOutCubic, linear }

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine, easeOutSine }

	float delay;
	float duration;
	string ease;
	float elapsed;
	Func<Action<float>> begin;
	Action<float> apply;
	Action complete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void Stop(GameObject target)
	{
		iTween tween;
		while ((tween = target.GetComponent<iTween>()) != null) Destroy(tween);
	}

	/// <summary>
	/// Reads only position, time, delay, easeType and the oncomplete keys; other iTween keys, such
	/// as speed or islocal, are ignored.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 to = (Vector3)args["position"];
		Action complete = null;
		string oncomplete = args["oncomplete"] as string;
		if (oncomplete != null)
		{
			GameObject completeTarget = (args["oncompletetarget"] as GameObject) ?? target;
			object param = args["oncompleteparams"];
			complete = () => completeTarget.SendMessage(oncomplete, param == null ? new object[0] : new object[] { param });
		}
		Run(target, Number(args, "time"), Number(args, "delay"), args["easeType"] as string, () =>
		{
			Vector3 from = target.transform.position;
			return t => target.transform.position = Vector3.Lerp(from, to, t);
		}, complete);
	}

	// Starts a tween; one with neither time nor delay is applied at once.
	internal static void Run(GameObject target, float time, float delay, string ease, Func<Action<float>> begin, Action complete = null)
	{
		if (time <= 0 && delay <= 0)
		{
			begin()(1);
			if (complete != null) complete();
			return;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.duration = time;
		tween.delay = delay;
		tween.ease = ease;
		tween.begin = begin;
		tween.complete = complete;
	}

	internal static float Number(Hashtable args, string key)
	{
		// A missing key gives 0 here, so a tween without time and delay is applied at once,
		// whereas iTween itself defaults time to 1 second.
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (apply == null) apply = begin();
		float t = duration > 0 ? Math.Min((elapsed - delay) / duration, 1) : 1;
		apply(Ease(ease, t));
		if (t < 1) return;
		Destroy(this);
		if (complete != null) complete();
	}

	static float Ease(string ease, float t)
	{
		switch (ease)
		{
			case "easeInSine": return 1 - (float)Math.Cos(t * Math.PI / 2);
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInExpo": return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
			case "easeOutCubic": return 1 - (1 - t) * (1 - t) * (1 - t);
			case "easeOutBounce":
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			// Any other ease name, null included, is linear here, while iTween defaults to
			// easeOutExpo and has many more curves.
			default: return t;
		}
	}
}

public static class iTweeniGUI
{
	public enum EaseType { easeInSine, easeOutSine, easeInExpo, easeOutBounce }

	public static Hashtable Hash(params object[] args) { return iTween.Hash(args); }
	public static void Stop(GameObject target) { iTween.Stop(target); }

	// Sends the onupdate message with each value from "from" to "to".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = iTween.Number(args, "from"), to = iTween.Number(args, "to");
		string onupdate = (string)args["onupdate"];
		iTween.Run(target, iTween.Number(args, "time"), iTween.Number(args, "delay"), args["easeType"] as string,
			() => t => target.SendMessage(onupdate, from + (to - from) * t));
	}
}

public static class iTweenExtensions
{
	// Tweens the volume and pitch of the object's AudioSource.
	public static void AudioTo(this GameObject target, float volume, float pitch, float time, float delay = 0)
	{
		AudioSource source = target.GetComponent<AudioSource>();
		iTween.Run(target, time, delay, "linear", () =>
		{
			float fromVolume = source.volume, fromPitch = source.pitch;
			return t =>
			{
				source.volume = fromVolume + (volume - fromVolume) * t;
				source.pitch = fromPitch + (pitch - fromPitch) * t;
			};
		});
	}
}
