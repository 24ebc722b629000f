// Stand-in for the iTween plug-in: the calls the game makes (Hash, MoveTo on y with linear easing and
// onComplete, Stop, and the camera fade), tweened over game time by a component on the target. Not iTween.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;
	static float fade;
	string property;
	float from, to, delay, time, elapsed;
	bool begun;
	string onComplete;
	GameObject onCompleteTarget;

	/// <summary>How far the screen is faded, 0 (clear) to 1 (black); 0 when no fade is up.</summary>
	public static float cameraFadeAmount { get { return cameraFade ? fade : 0; } }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static iTween Tween(GameObject target, string property, float from, float to, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.property = property;
		tween.from = from;
		tween.to = to;
		tween.delay = Get(args, "delay", 0);
		tween.time = Get(args, "time", 1);
		tween.onComplete = args["onComplete"] as string;
		tween.onCompleteTarget = args["onCompleteTarget"] as GameObject ?? target;
		return tween;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Tween(target, "y", 0, Get(args, "y", target.transform.position.y), args);
	}

	/// <summary>Ends every tween in the scene where it stands.</summary>
	public static void Stop()
	{
		foreach (var go in Engine.scene) foreach (var tween in go.components.OfType<iTween>()) Destroy(tween);
	}

	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade) { cameraFade = new GameObject("iTween Camera Fade"); fade = 0; }
		return cameraFade;
	}

	public static void CameraFadeTo(Hashtable args) { Tween(CameraFadeAdd(), "amount", fade, Get(args, "amount", 1), args); }

	public static void CameraFadeFrom(Hashtable args) { Tween(CameraFadeAdd(), "amount", Get(args, "amount", 1), 0, args); fade = Get(args, "amount", 1); }

	public static void CameraFadeDestroy() { if (cameraFade) Destroy(cameraFade); }

	public void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun && property == "y") from = transform.position.y;
		begun = true;
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		float value = from + (to - from) * t;
		if (property == "amount") fade = value;
		else { var p = transform.position; p.y = value; transform.position = p; }
		if (t < 1) return;
		Destroy(this);
		if (onComplete != null) onCompleteTarget.SendMessage(onComplete);
	}
}
