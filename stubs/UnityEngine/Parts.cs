// Stand-in for the game engine's script API, not the engine: time, input, ray casts against
// spheres, and components that only keep their state (no sound, no drawing, no animation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

// Axes and buttons are set by the host; presses last one frame.
public static class Input {
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	public static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
	public static float GetAxis (string axisName) { return axes.GetValueOrDefault(axisName); }
	public static bool GetButton (string buttonName) { return held.Contains(buttonName) || pressed.Contains(buttonName); }
	public static bool GetButtonDown (string buttonName) { return pressed.Contains(buttonName); }
}

// A sphere of the given radius at its transform's position.
public class Collider : Component {
	public float radius = 0.5f;
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
	public float distance;
	public Transform transform { get { return collider.transform; } }
}

public static class Physics {
	public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance) {
		Vector3 d = Vector3.Normalize(direction);
		List<RaycastHit> hits = new List<RaycastHit>();
		foreach (Collider c in Scene.Live(typeof(Collider))) {
			Vector3 p = c.transform.position;
			double x = origin.x - (double)p.x, y = origin.y - (double)p.y, z = origin.z - (double)p.z;
			double b = x * d.x + y * d.y + z * d.z;
			double disc = b * b - (x * x + y * y + z * z - (double)c.radius * c.radius);
			double t = -b - Math.Sqrt(disc);
			if (disc >= 0 && t >= 0 && t <= maxDistance)
				hits.Add(new RaycastHit { collider = c, point = origin + d * (float)t, distance = (float)t });
		}
		return hits.ToArray();
	}
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = RaycastAll(origin, direction, maxDistance).OrderBy(h => h.distance).FirstOrDefault();
		return hitInfo.collider;
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public enum WrapMode { Default, Once }

public class AnimationState {
	public WrapMode wrapMode;
}

public class Animation : Component {
	public string playing;
	Dictionary<string, AnimationState> states;
	// Made on first use, so a copy of a prefab gets its own.
	public AnimationState this[string name] {
		get { states ??= new Dictionary<string, AnimationState>(); if (!states.ContainsKey(name)) states[name] = new AnimationState(); return states[name]; }
	}
	public void Play (string animation) { playing = animation; }
	public void CrossFade (string animation, float fadeLength) { playing = animation; }
}

public class AudioClip : Object {}

public class AudioSource : Component {
	public bool isPlaying;
	public void Play () { isPlaying = true; }
}

public class GUIText : Component {
	public string text = "";
}

// Kept in memory.
public static class PlayerPrefs {
	internal static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt (string key) { return ints.GetValueOrDefault(key); }
	public static void SetInt (string key, int value) { ints[key] = value; }
}

// Records the level asked for; no scene is loaded.
public static class Application {
	public static string levelAsked;
	public static void LoadLevel (string name) { levelAsked = name; }
}

public class RequireComponentAttribute : Attribute {
	public Type type;
	public RequireComponentAttribute (Type requiredComponent) { type = requiredComponent; }
}

public class AddComponentMenuAttribute : Attribute {
	public AddComponentMenuAttribute (string menuName) {}
}
}
