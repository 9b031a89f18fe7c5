// Stand-in for the game engine's script API, not the engine: it keeps the scene in memory and runs
// the frame loop (Scene) so that the game's scripts can run. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	// A destroyed object counts as null.
	public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
	public static bool operator == (Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public override bool Equals (object o) { return base.Equals(o); }
	public override int GetHashCode () { return base.GetHashCode(); }

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = Scene.Copy((GameObject)original, null);
		copy.name = original.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (GameObject o in Scene.objects.Where(o => o.transform.root == copy.transform).ToList())
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				Scene.Call(b, "Awake");
		return copy;
	}
	/// <summary>
	/// Only a GameObject can be destroyed here, since a component throws InvalidCastException,
	/// while Unity removes just that component.
	/// </summary>
	public static void Destroy (Object obj, float t = 0) { Scene.destroys.Add(((GameObject)obj, Time.time + t)); }
	public static void DestroyObject (Object obj, float t = 0) { Destroy(obj, t); }
	public static Object FindObjectOfType (Type type) { return Scene.Live(type).FirstOrDefault(); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	/// <summary>
	/// Any string is accepted as a tag, while Unity throws for a tag that is not defined.
	/// </summary>
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
	public Animation animation { get { return gameObject.animation; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	/// <summary>
	/// This is a shallow copy, so references to objects inside the copied hierarchy still point at
	/// the originals, while Unity's Instantiate points them at the copies.
	/// </summary>
	internal Component Clone () { return (Component)MemberwiseClone(); }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal List<Component> components = new List<Component>();
	internal bool active = true, prefab;
	// Updated, found and hit: not destroyed, active, and not part of a prefab.
	internal bool live { get { return !destroyed && active && !transform.root.gameObject.prefab; } }

	public GameObject (string name) {
		this.name = name;
		transform = (Transform)AddComponent(typeof(Transform));
		Scene.objects.Add(this);
	}
	public Component AddComponent (Type type) {
		foreach (RequireComponentAttribute r in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
			if (!GetComponent(r.type)) AddComponent(r.type);
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		if (transform && live) Scene.Call(c, "Awake");
		return c;
	}
	public Component GetComponent (Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
	/// <summary>
	/// Matches the whole name only, while Unity's Find also takes a path with slashes.
	/// </summary>
	public static GameObject Find (string name) { return Scene.objects.FirstOrDefault(o => o.live && o.name == name); }
	public void SetActiveRecursively (bool state) {
		active = state;
		foreach (Transform c in transform.children) c.gameObject.SetActiveRecursively(state);
	}
	public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
	public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
	public GUIText guiText { get { return (GUIText)GetComponent(typeof(GUIText)); } }
	public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
}

public class Transform : Component {
	Vector3 place;
	Transform up;
	internal List<Transform> children = new List<Transform>();
	/// <summary>
	/// Setting rotation leaves the children as they are, while Unity turns them with the parent.
	/// </summary>
	public Quaternion rotation = Quaternion.identity;

	// World position; the children move along.
	public Vector3 position {
		get { return place; }
		set { Vector3 d = value - place; place = value; foreach (Transform c in children) c.position += d; }
	}
	public Vector3 forward {
		get { return rotation * Vector3.forward; }
		set { if (value != Vector3.zero) rotation = Quaternion.LookRotation(value); }
	}
	public Transform parent {
		get { return up; }
		set { if (up) up.children.Remove(this); up = value; if (value) value.children.Add(this); }
	}
	public Transform root { get { return up ? up.root : this; } }
	public void LookAt (Vector3 target) { forward = target - place; }
	public void LookAt (Transform target) { LookAt(target.position); }
	public void DetachChildren () { foreach (Transform c in children.ToArray()) c.parent = null; }
}

public class MonoBehaviour : Component {
	internal bool started;
	public Coroutine StartCoroutine (IEnumerator routine) {
		Coroutine c = new Coroutine { routine = routine, owner = this };
		Scene.coroutines.Add(c);
		Scene.Step(c);
		return c;
	}
	public void Invoke (string methodName, float time) { Scene.invokes.Add((this, methodName, Time.time + time)); }
	public static void print (object message) { Console.WriteLine(message); }
}

public class Coroutine {
	internal IEnumerator routine;
	internal MonoBehaviour owner;
	internal float until;
	internal int frame;
	internal bool done;
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

// The frame loop, played by the host (the example, a test) in the engine's place.
public static class Scene {
	public const float frameTime = 1 / 60f;
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<Coroutine> coroutines = new List<Coroutine>();
	internal static List<(MonoBehaviour b, string method, float t)> invokes = new List<(MonoBehaviour, string, float)>();
	internal static List<(GameObject o, float t)> destroys = new List<(GameObject, float)>();
	static int frame;

	// Empties the scene and resets time, input, prefs and the level asked for.
	public static void Clear () {
		objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
		Time.time = 0; Time.timeScale = 1;
		Input.axes.Clear(); Input.held.Clear(); Input.pressed.Clear();
		PlayerPrefs.ints.Clear();
		Application.levelAsked = null;
	}
	// A GameObject kept out of the scene until Instantiate copies it.
	public static GameObject Prefab (string name) { return new GameObject(name) { prefab = true }; }

	public static void Frame () {
		frame++;
		Time.deltaTime = frameTime * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (Rigidbody r in Live(typeof(Rigidbody))) r.transform.position += r.velocity * Time.deltaTime;
		foreach (MonoBehaviour b in Live(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(b => !b.started)) {
			b.started = true;
			if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
		}
		foreach (MonoBehaviour b in Live(typeof(MonoBehaviour))) if (b.started) Call(b, "Update");
		foreach (Coroutine c in coroutines.ToArray()) {
			if (!c.owner) c.done = true;
			else if (!c.done && Ready(c)) Step(c);
		}
		coroutines.RemoveAll(c => c.done);
		foreach (var i in invokes.Where(i => Time.time >= i.t).ToList()) {
			invokes.Remove(i);
			if (i.b.gameObject.live) Call(i.b, i.method);
		}
		foreach (var d in destroys.Where(d => Time.time >= d.t).ToList()) {
			destroys.Remove(d);
			Remove(d.o);
		}
		Input.pressed.Clear();
	}
	public static void Run (float seconds) {
		float end = Time.time + seconds;
		while (Time.time < end) Frame();
	}

	internal static List<Component> Live (Type type) {
		return objects.Where(o => o.live).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToList();
	}
	internal static object Call (Component c, string method) {
		return c.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(c, null);
	}
	internal static void Step (Coroutine c) {
		if (!c.routine.MoveNext()) { c.done = true; return; }
		c.frame = frame;
		c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
	}
	static bool Ready (Coroutine c) {
		object wait = c.routine.Current;
		if (wait is Coroutine other) return other.done;
		return wait is WaitForSeconds ? Time.time >= c.until : frame > c.frame;
	}
	internal static GameObject Copy (GameObject o, Transform parent) {
		GameObject copy = new GameObject(o.name) { tag = o.tag, active = o.active };
		copy.transform.position = o.transform.position;
		copy.transform.rotation = o.transform.rotation;
		copy.transform.parent = parent;
		foreach (Component c in o.components.Where(c => !(c is Transform))) {
			Component n = c.Clone();
			n.gameObject = copy;
			if (n is MonoBehaviour b) b.started = false;
			copy.components.Add(n);
		}
		foreach (Transform child in o.transform.children) Copy(child.gameObject, copy.transform);
		return copy;
	}
	static void Remove (GameObject o) {
		o.destroyed = true;
		foreach (Component c in o.components) c.destroyed = true;
		objects.Remove(o);
		foreach (Transform child in o.transform.children) Remove(child.gameObject);
	}
}
}
