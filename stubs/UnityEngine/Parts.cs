// Stands in for the Unity engine: physics, audio, animation and particles hold what is set; nothing is simulated or played, but for the trigger messages (OnTriggerStay while a trigger overlaps another collider).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		public Collider() { all.Add(this); }
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// the world box the collider fills, turned with nothing: its centre and half its size
		internal virtual void Box(out Vector3 mid, out Vector3 half) { mid = transform.position; half = Vector3.zero; }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override void Box(out Vector3 mid, out Vector3 half)
		{
			Vector3 scale = transform.lossyScale;
			mid = transform.position + Vector3.Scale(center, scale);
			half = Abs(Vector3.Scale(size, scale)) * 0.5f;
		}
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get; private set; }
		public bool loop { get; set; }
		public float duration { get; set; } = 5f;
		public float time { get; set; }
		public float startSize { get; set; } = 1f;
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; isPaused = false; if (withChildren) foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false); }
		public void Pause() { Pause(true); }
		/// <summary>
		/// Pause leaves the system counted as playing and ignores withChildren. In Unity a paused
		/// system does not report isPlaying, and Pause(true) pauses its child systems too.
		/// </summary>
		public void Pause(bool withChildren) { isPaused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		/// <summary>
		/// Emit adds no particles here, unlike Unity, which spawns count particles at once.
		/// </summary>
		public void Emit(int count) { }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool withChildren) { return playing; }
	}
	public class ParticleSystemRenderer : Renderer
	{
		public float lengthScale { get; set; } = 2f;
		public Mesh mesh { get; set; }
	}
}

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// no bodies are simulated and casts hit nothing; a trigger overlapping another collider sends OnTriggerStay each frame
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		/// <summary>
		/// Both casts report no hit and give an empty RaycastHit, where Unity tests the ray against
		/// the colliders in the scene.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }

		// each pair of colliders of two objects, one of them a trigger, whose boxes overlap: OnTriggerStay to the behaviours of
		// both objects, each given the other's collider, as the engine sends it (to switched-off behaviours too)
		internal static void TriggerStay()
		{
			Collider.all.RemoveAll(c => c.destroyed);
			List<Collider> all = Collider.all.FindAll(c => c.enabled && c.go != null && c.go.activeInHierarchy);
			if (!all.Exists(c => c.isTrigger)) return;
			for (int i = 0; i < all.Count; i++)
				for (int k = i + 1; k < all.Count; k++)
				{
					Collider a = all[i], b = all[k];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
					{
						Send(a.gameObject, b);
						Send(b.gameObject, a);
					}
				}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 ma, ha, mb, hb;
			a.Box(out ma, out ha);
			b.Box(out mb, out hb);
			return Math.Abs(ma.x - mb.x) <= ha.x + hb.x && Math.Abs(ma.y - mb.y) <= ha.y + hb.y && Math.Abs(ma.z - mb.z) <= ha.z + hb.z;
		}

		static void Send(GameObject g, Collider other)
		{
			if (g.destroyed || other.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && EngineHost.Has(c, "OnTriggerStay")) EngineHost.Call(c, "OnTriggerStay", other, false);
		}
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	// moves the transform by what it is given; nothing blocks it
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public float height { get; set; } = 2f;
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
		public CollisionFlags collisionFlags { get; private set; }
		// the capsule's box: its radius across, its height (at least its width) up
		internal override void Box(out Vector3 mid, out Vector3 half)
		{
			Vector3 scale = transform.lossyScale;
			mid = transform.position + Vector3.Scale(center, scale);
			half = Abs(Vector3.Scale(new Vector3(radius, Math.Max(height * 0.5f, radius), radius), scale));
		}
		public CollisionFlags Move(Vector3 motion)
		{
			// The whole motion is applied and None is returned. Unity's controller stops against
			// colliders, slides along them and sets the flags for the sides it touched.
			transform.position += motion;
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}


	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		// Hermite interpolation between the keys
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (t > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
				return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}

	// a state plays for its clip's length from the time it was started (clips hold no curves here)
	public class AnimationState
	{
		internal float startedAt = -1f;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float time
		{
			get { return startedAt < 0f ? 0f : (Time.time - startedAt) * speed; }
			set { startedAt = speed == 0f ? Time.time : Time.time - value / speed; }
		}
		internal bool Playing { get { return enabled && time < length; } }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		public AnimationClip clip { get { return defaultClip; } set { defaultClip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.Playing); } }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}
		/// <summary>
		/// The frame range is ignored and the whole clip is added under the new name, where Unity
		/// cuts a new clip from those frames.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
		public bool Play() { return defaultClip != null && Play(defaultClip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}
		/// <summary>
		/// Cross-fades and blends start the state at once at full weight and stop the others on its
		/// layer. Unity fades weights over fadeLength, Blend leaves the other states playing, and
		/// CrossFadeQueued waits for the current animations instead of playing at once.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return this[animation]; }
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
		public void Sample() { }
		public void SyncLayer(int layer) { }
	}



	public class Animator : Behaviour
	{
		public bool applyRootMotion { get; set; }
	}


	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// plays for the clip's length from the time it was started; nothing is heard
	public class AudioSource : Behaviour
	{
		float startedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public int priority { get; set; } = 128;
		public float minDistance { get; set; } = 1f;
		public float pan { get; set; }
		public float spread { get; set; }
		public float time { get { return startedAt < 0f ? 0f : Time.time - startedAt; } set { startedAt = Time.time - value; } }
		public bool isPlaying { get { return startedAt >= 0f && (loop || (clip != null && time < clip.length)); } }
		public void Play() { startedAt = Time.time; }
		/// <summary>
		/// The delay is ignored and the clip starts now, where Unity waits that many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { startedAt = -1f; }
		/// <summary>
		/// Pause clears the start time here, so time reads 0 afterwards, while Unity keeps the
		/// paused position.
		/// </summary>
		public void Pause() { startedAt = -1f; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
