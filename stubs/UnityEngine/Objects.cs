// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, transforms,
// components, behaviours and coroutines. Engine.cs runs their lifecycle frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute {}
	public enum Space { World, Self }

	public class Object {
		string object_name;
		internal bool destroyed;
		public virtual string name { get { return object_name; } set { object_name = value; } }

		static bool alive(Object o){ return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b){
			if (!alive(a) || !alive(b)) return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return alive(o); }
		public override bool Equals(object o){ return ReferenceEquals(this, o); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		/// <summary>
		/// Deferred to the end of the frame, or t seconds later.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f){
			if (alive(obj)) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		/// <summary>
		/// For an object under a parent this keeps its whole root, unlike Unity, which works only
		/// on root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj){
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		/// <summary>
		/// Copies the whole hierarchy into the scene; references inside it point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			// The copy keeps the original's name and the rotation argument is ignored, unlike
			// Unity, which appends (Clone) to the name and applies the rotation.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = source.copy(copies, null);
			foreach (Object o in copies.Values) {
				o.point_at_copies(copies);
			}
			copy.transform.position = position;
			Engine.add_to_scene(copy);
			return copies[original];
		}

		internal Object shallow_copy(){ return (Object)MemberwiseClone(); }

		internal virtual void point_at_copies(Dictionary<Object, Object> copies){
			for (Type type = GetType(); type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = field.GetValue(this) as Object;
					Object copy;
					if (!ReferenceEquals(value, null) && copies.TryGetValue(value, out copy)) field.SetValue(this, copy);
				}
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool keep;
		internal bool in_scene;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) : this(name, true) {}
		/// <summary>
		/// Made outside the scene when in_scene is false: a prefab, never woken, updated or found.
		/// </summary>
		public GameObject(string name, bool in_scene){
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			if (in_scene) Engine.add_to_scene(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy {
			get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			if (active_self == value) return;
			bool was_active = activeInHierarchy;
			active_self = value;
			if (!in_scene || was_active == activeInHierarchy) return;
			foreach (GameObject go in hierarchy()) {
				if (value) {
					if (go.activeInHierarchy) Engine.wake(go.components);
				} else {
					Engine.stop_coroutines(go);
					foreach (Behaviour b in go.behaviours()) b.disable();
				}
			}
		}

		internal List<GameObject> hierarchy(){
			List<GameObject> all = new List<GameObject> { this };
			foreach (Transform child in transform.children) all.AddRange(child.gameObject.hierarchy());
			return all;
		}

		internal IEnumerable<Behaviour> behaviours(){
			foreach (Component c in components.ToArray()) {
				if (c is Behaviour && !c.destroyed) yield return (Behaviour)c;
			}
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type){
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// At run time a new component wakes at once.
			if (in_scene && !Engine.building && activeInHierarchy) Engine.wake(new List<Component> { c });
			return c;
		}

		/// <summary>
		/// Only whole names match here; Unity also accepts a slash-separated path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name){
			foreach (GameObject go in Engine.objects) {
				if (go.name == name && !go.destroyed && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag){
			foreach (GameObject go in Engine.objects) {
				if (go.tag == tag && !go.destroyed && go.activeInHierarchy) return go;
			}
			return null;
		}

		internal GameObject copy(Dictionary<Object, Object> copies, Transform parent){
			GameObject go = (GameObject)shallow_copy();
			copies[this] = go;
			go.in_scene = false;
			go.keep = false;
			go.components = new List<Component>();
			foreach (Component c in components) {
				Component cc = (Component)c.shallow_copy();
				copies[c] = cc;
				go.components.Add(cc);
			}
			go.transform = (Transform)transform.shallow_copy();
			copies[transform] = go.transform;
			go.transform.children = new List<Transform>();
			go.transform.parent_transform = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Transform child in transform.children) child.gameObject.copy(copies, go.transform);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		internal Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		Vector3 world_position;
		/// <summary>
		/// A plain field, so scaling a parent neither resizes nor moves its children here, unlike
		/// Unity.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// World position; moving a transform moves its children with it.
		/// </summary>
		public Vector3 position {
			get { return world_position; }
			set {
				Vector3 delta = value - world_position;
				world_position = value;
				foreach (Transform child in children) child.position = child.position + delta;
			}
		}

		public Transform parent {
			get { return parent_transform; }
			set {
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index){ return children[index]; }

		public Transform FindChild(string name){
			foreach (Transform child in children) {
				if (child.name == name) return child;
			}
			return null;
		}

		/// <summary>
		/// The relative_to argument is ignored; Unity moves along the transform's own rotated axes
		/// for Space.Self, which gives the same result only while it is unrotated.
		/// </summary>
		public void Translate(Vector3 translation, Space relative_to){
			position = position + translation;
		}

		internal override void point_at_copies(Dictionary<Object, Object> copies){
			gameObject = (GameObject)copies[gameObject];
		}
	}

	public class Behaviour : Component {
		internal bool awake, started, enabled_called;
		bool is_enabled = true;

		/// <summary>
		/// A disabled behaviour gets no Update.
		/// </summary>
		public bool enabled {
			get { return is_enabled; }
			set {
				is_enabled = value;
				if (!awake || !gameObject.activeInHierarchy) return;
				if (value) enable();
				else disable();
			}
		}

		internal void enable(){
			if (enabled_called || !is_enabled) return;
			enabled_called = true;
			Engine.call(this, "OnEnable");
		}

		internal void disable(){
			if (!enabled_called) return;
			enabled_called = false;
			Engine.call(this, "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Starts even when the game object is inactive, unlike Unity, which refuses and logs an
		/// error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine){
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.advance();
			return coroutine;
		}

		public void StopAllCoroutines(){
			foreach (Coroutine c in Engine.coroutines) {
				if (c.owner == this) c.done = true;
			}
		}

		/// <summary>
		/// Calls the named method, private too, time seconds later.
		/// </summary>
		public void Invoke(string method, float time){
			Engine.timers.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time });
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		IEnumerator routine;
		internal bool done;
		internal object waiting;
		internal int frame;
		internal float resume_at;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine){
			this.owner = owner;
			this.routine = routine;
		}

		internal bool ready(bool end_of_frame){
			if (done || owner.destroyed) return false;
			if (waiting is WaitForEndOfFrame) return end_of_frame;
			if (end_of_frame) return false;
			if (waiting is WaitForSeconds) return Time.time >= resume_at - 1e-4f;
			if (waiting is Coroutine) return ((Coroutine)waiting).done;
			return Engine.frame > frame;
		}

		internal void advance(){
			try {
				if (!routine.MoveNext()) {
					done = true;
					return;
				}
			} catch (Exception e) {
				done = true;
				Engine.log_exception(e);
				return;
			}
			waiting = routine.Current;
			frame = Engine.frame;
			if (waiting is WaitForSeconds) resume_at = Time.time + ((WaitForSeconds)waiting).seconds;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {}
}
