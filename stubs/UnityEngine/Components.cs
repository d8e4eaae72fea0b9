// Stand-in for the Unity engine's components (UnityEngine): animation timing, audio timing, the
// orthographic camera, sprites, 2D boxes with raycasts and triggers, Social and the Android bridge.
// Nothing is drawn or heard: only what the game's logic reads is kept, and audio prints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState {
		public float length;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		internal bool playing;
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(string name, float length){ states[name] = new AnimationState { length = length }; }

		/// <summary>
		/// Runs from the state's current time in the direction of its speed, stopping the others.
		/// </summary>
		public void Play(string name){
			foreach (AnimationState s in states.Values) s.playing = false;
			states[name].playing = true;
		}

		public bool IsPlaying(string name){ return states[name].playing; }

		internal void advance(float dt){
			if (!enabled) return;
			foreach (AnimationState s in states.Values) {
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (s.time >= 0f && s.time <= s.length) continue;
				if (s.wrapMode == WrapMode.ClampForever) {
					s.time = Mathf.Clamp(s.time, 0f, s.length);
				} else {
					s.playing = false;
					s.time = 0f;
				}
			}
		}

		internal override void point_at_copies(Dictionary<Object, Object> copies){
			base.point_at_copies(copies);
			states = states.ToDictionary(s => s.Key, s => new AnimationState { length = s.Value.length, speed = s.Value.speed, wrapMode = s.Value.wrapMode });
		}
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length){ this.name = name; this.length = length; }
	}

	/// <summary>
	/// isPlaying stays true until the clip's length has passed. Nothing is heard, so Play,
	/// PlayOneShot and Stop print the object and the clip.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		float end_time = -1f;
		float one_shot_end = -1f;
		public bool isPlaying { get { return Time.time < end_time || Time.time < one_shot_end; } }
		public void Play(){
			end_time = Time.time + clip.length;
			Console.WriteLine("[audio] " + name + " plays " + clip.name);
		}
		public void PlayOneShot(AudioClip one_shot){
			one_shot_end = Math.Max(one_shot_end, Time.time + one_shot.length);
			Console.WriteLine("[audio] " + name + " plays once " + one_shot.name);
		}
		public void Stop(){
			end_time = -1f;
			Console.WriteLine("[audio] " + name + " stops");
		}
	}

	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float half_width { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v){
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * half_width, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w){
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2f * half_width) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 s){
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class Sprite : Object {
		public Bounds bounds;
		public Sprite(float width, float height){ bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f)); }
	}

	public class SpriteRenderer : Behaviour {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Canvas : Behaviour {}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal virtual Vector2 half_size { get { return new Vector2(0f, 0f); } }
		internal Vector2 min { get { return (Vector2)transform.position - half_size; } }
		internal Vector2 max { get { return (Vector2)transform.position + half_size; } }
	}

	/// <summary>
	/// Its size is scaled by the transform's scale.
	/// </summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 half_size {
			get { return new Vector2(Math.Abs(size.x * transform.localScale.x) / 2f, Math.Abs(size.y * transform.localScale.y) / 2f); }
		}
	}

	public class Rigidbody2D : Component {
		internal Vector3 last_position;
		internal bool sleeping;
		/// <summary>
		/// True when its position did not change since the last physics step.
		/// </summary>
		public bool IsSleeping(){ return sleeping; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D {
		static HashSet<KeyValuePair<Collider2D, Collider2D>> overlaps = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		static List<Collider2D> colliders(){
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed) list.Add((Collider2D)c);
				}
			}
			return list;
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction){
			RaycastHit2D[] hits = RaycastAll(origin, direction);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		/// <summary>
		/// Sorted by distance; a collider that holds the ray's origin is skipped.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction){
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in colliders()) {
				Vector2 min = c.min, max = c.max;
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
				float near = 0f, far = float.MaxValue;
				if (!slab(origin.x, direction.x, min.x, max.x, ref near, ref far) || !slab(origin.y, direction.y, min.y, max.y, ref near, ref far)) continue;
				hits.Add(new RaycastHit2D { collider = c, distance = near });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool slab(float origin, float direction, float min, float max, ref float near, ref float far){
			if (direction == 0f) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}

		/// <summary>
		/// Marks bodies that did not move as sleeping, then calls OnTriggerEnter2D on both objects
		/// when two boxes start to overlap, one a trigger and one with a Rigidbody2D.
		/// </summary>
		internal static void step(){
			foreach (GameObject go in Engine.objects) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null) continue;
				body.sleeping = go.transform.position == body.last_position;
				body.last_position = go.transform.position;
			}
			List<Collider2D> list = colliders();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					Collider2D a = list[i], b = list[j];
					if (!(a.isTrigger || b.isTrigger) || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
					if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y) continue;
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					if (overlaps.Contains(pair)) continue;
					trigger(a, b);
					trigger(b, a);
				}
			}
			overlaps = now;
		}

		static void trigger(Collider2D self, Collider2D other){
			if (!self.enabled || !other.enabled) return;
			foreach (Behaviour b in self.gameObject.behaviours()) Engine.call(b, "OnTriggerEnter2D", other);
		}
	}

	/// <summary>
	/// Forwards to Social.Active, which PlayGamesPlatform.Activate sets.
	/// </summary>
	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string id, double progress, Action<bool> callback){ Active.ReportProgress(id, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback){ Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI(){ Active.ShowAchievementsUI(); }
	}

	/// <summary>
	/// A device stand-in for the Android bridge: prints each call and its arguments.
	/// </summary>
	public class AndroidJavaObject {
		protected string class_name;
		public AndroidJavaObject(string class_name){ this.class_name = class_name; }

		protected void print(string member, object[] args){
			Console.WriteLine("[android] " + class_name + "." + member + "(" + string.Join(", ", args) + ")");
		}
		public T Call<T>(string method, params object[] args){
			print(method, args);
			return (T)(object)this;
		}
		public void Call(string method, params object[] args){ print(method, args); }
		public T GetStatic<T>(string field){
			string path = class_name + "." + field;
			return typeof(T) == typeof(string) ? (T)(object)path : (T)(object)new AndroidJavaObject(path);
		}
		public T CallStatic<T>(string method, params object[] args){
			print(method, args);
			return (T)(object)new AndroidJavaObject(class_name + "." + method);
		}
		public override string ToString(){ return class_name; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string class_name) : base(class_name) {}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
