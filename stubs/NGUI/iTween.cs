// Stands in for iTween: a component on the target that moves, turns, fades or counts a value over frames, then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeInOutSine, easeOutExpo }

	// the fade object CameraFadeAdd made
	public static GameObject CamerFadeObj;

	string kind;
	Hashtable args;
	float time, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool isLocal;
	Vector3 fromV, toV;
	Vector3[] path;
	float fromF, toF, fromPitch, toPitch;

	// Arguments as name, value pairs; names are matched whatever their case.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float Float(Hashtable args, string key, float def)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : def;
	}

	// Starts a tween of this kind on target, ending any of the same kind already running there.
	static iTween Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind) Destroy(old);
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		tw.time = Float(args, "time", 1f);
		tw.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		object e = args["easetype"];
		if (e is EaseType) tw.ease = (EaseType)e;
		else if (e is string) Enum.TryParse((string)e, true, out tw.ease);
		return tw;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, "move", args);
		Transform tr = target.transform;
		tw.fromV = tw.isLocal ? tr.localPosition : tr.position;
		if (args.Contains("path"))
		{
			Vector3[] pts = (Vector3[])args["path"];
			tw.path = ControlPoints(pts);
			if (args.Contains("speed"))
			{
				float length = 0f;
				for (int i = 1; i < pts.Length; i++) length += Vector3.Distance(pts[i - 1], pts[i]);
				tw.time = length / Float(args, "speed", 1f);
			}
		}
		else tw.toV = (Vector3)args["position"];
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, "rotate", args);
		Vector3 e = tw.isLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
		tw.fromV = e;
		tw.toV = new Vector3(Float(args, "x", e.x), Float(args, "y", e.y), Float(args, "z", e.z));
	}

	// Sends onupdate (to onupdatetarget) each frame with the value running from "from" to "to".
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, "value", args);
		tw.fromF = Float(args, "from", 0f);
		tw.toF = Float(args, "to", 0f);
	}

	// Fades the fade object's alpha to amount (1 covers the screen).
	public static void CameraFadeTo(Hashtable args)
	{
		if (CamerFadeObj == null) return;
		iTween tw = Launch(CamerFadeObj, "fade", args);
		tw.fromF = CamerFadeObj.GetComponent<GUITexture>().color.a;
		tw.toF = Float(args, "amount", 0f);
	}

	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		if (CamerFadeObj != null) return CamerFadeObj;
		CamerFadeObj = new GameObject("iTween Camera Fade");
		CamerFadeObj.transform.position = new Vector3(0.5f, 0.5f, depth);
		GUITexture gt = CamerFadeObj.AddComponent<GUITexture>();
		gt.texture = texture;
		gt.color = new Color(0.5f, 0.5f, 0.5f, 0f);
		return CamerFadeObj;
	}

	// Brings the target's audio source to volume and pitch over time.
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource src = target.GetComponent<AudioSource>();
		if (src == null) return;
		iTween tw = Launch(target, "audio", Hash("time", time, "easetype", EaseType.linear));
		tw.fromF = src.volume;
		tw.toF = volume;
		tw.fromPitch = src.pitch;
		tw.toPitch = pitch;
	}

	// Places the target percent of the way along the curve through the points.
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		Vector3[] pts = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++) pts[i] = path[i].position;
		target.transform.position = Interp(ControlPoints(pts), percent);
	}

	// Nothing is drawn.
	public static void DrawPath(Vector3[] path, Color color) { }
	public static void DrawPathGizmos(Transform[] path, Color color) { }

	// The points with one more at each end, continuing the end segments.
	static Vector3[] ControlPoints(Vector3[] path)
	{
		Vector3[] pts = new Vector3[path.Length + 2];
		Array.Copy(path, 0, pts, 1, path.Length);
		pts[0] = pts[1] + (pts[1] - pts[2]);
		int last = pts.Length - 1;
		pts[last] = pts[last - 1] + (pts[last - 1] - pts[last - 2]);
		return pts;
	}

	// Catmull-Rom curve through the inner control points, t from 0 to 1.
	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		int cur = Mathf.Min(Mathf.FloorToInt(Mathf.Clamp01(t) * sections), sections - 1);
		float u = Mathf.Clamp01(t) * sections - cur;
		Vector3 a = pts[cur], b = pts[cur + 1], c = pts[cur + 2], d = pts[cur + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	float Eased(float t)
	{
		switch (ease)
		{
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}

	protected void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Eased(t));
		if (t < 1f) return;
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject to = args["oncompletetarget"] as GameObject ?? gameObject;
			to.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply(float f)
	{
		Transform tr = transform;
		switch (kind)
		{
			case "move":
				Vector3 p = path != null ? Interp(path, f) : Vector3.LerpUnclamped(fromV, toV, f);
				if (isLocal) tr.localPosition = p;
				else tr.position = p;
				break;
			case "rotate":
				Vector3 e = new Vector3(Mathf.LerpAngle(fromV.x, toV.x, f), Mathf.LerpAngle(fromV.y, toV.y, f), Mathf.LerpAngle(fromV.z, toV.z, f));
				if (isLocal) tr.localEulerAngles = e;
				else tr.eulerAngles = e;
				break;
			case "value":
				GameObject to = args["onupdatetarget"] as GameObject ?? gameObject;
				if (args.Contains("onupdate"))
					to.SendMessage((string)args["onupdate"], Mathf.Lerp(fromF, toF, f), SendMessageOptions.DontRequireReceiver);
				break;
			case "fade":
				GUITexture gt = GetComponent<GUITexture>();
				Color c = gt.color;
				c.a = Mathf.Lerp(fromF, toF, f);
				gt.color = c;
				break;
			case "audio":
				AudioSource src = GetComponent<AudioSource>();
				src.volume = Mathf.Lerp(fromF, toF, f);
				src.pitch = Mathf.Lerp(fromPitch, toPitch, f);
				break;
		}
	}
}
