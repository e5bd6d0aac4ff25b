// Stand-in for the Unity engine (not the engine): objects, components, transforms and the small
// value types that the game's scripts, its example host and its tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
	public string name;
	internal bool destroyed;

	// Takes effect at the end of the frame.
	public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);

	// Clones the object at the root with its components' field values; a clone of an active
	// object wakes at once.
	public static T Instantiate<T>(T original) where T : Object {
		var g = original as GameObject;
		var c = new GameObject(g.name + "(Clone)") { tag = g.tag, layer = g.layer };
		c.activeSelf = g.activeSelf;
		c.transform.position = g.transform.position;
		c.transform.right = g.transform.right;
		// Only the object's own components are copied and its children stay behind, unlike Unity,
		// which clones the whole hierarchy.
		foreach (var k in g.components) {
			var n = (Component)k.MemberwiseClone();
			n.gameObject = c;
			if (n is MonoBehaviour m) m.awoken = m.started = false;
			c.components.Add(n);
		}
		Engine.Wake(c);
		return (T)(Object)c;
	}

	public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
}

public class GameObject : Object {
	public string tag = "Untagged";
	public int layer;
	public readonly Transform transform;
	internal readonly List<Component> components = new();
	public bool activeSelf { get; internal set; } = true;

	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public void SetActive(bool value) {
		activeSelf = value;
		// Neither value sends OnEnable or OnDisable here, unlike Unity.
		if (value) Engine.Wake(this);
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	// Calls the method by name on every script of the object, as an animation event does.
	public void SendMessage(string method) {
		// A name that no script has does nothing here, while Unity by default logs an error.
		foreach (var m in components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, method);
	}

	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;

	public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
}

// Positions are kept in world space; children follow their parent's moves and scale.x mirror.
public class Transform : Component {
	private Vector3 pos;
	private Vector3 scale = new Vector3(1, 1, 1);
	private Transform parentTransform;
	private readonly List<Transform> children = new();
	public Vector3 right = new Vector3(1, 0, 0);
	public Vector3 forward = new Vector3(0, 0, 1);

	public Transform parent {
		get => parentTransform;
		set {
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}

	public Vector3 position {
		get => pos;
		set {
			foreach (var t in Descendants()) t.pos = t.pos + (value - pos);
			pos = value;
		}
	}

	public Vector3 localScale {
		get => scale;
		set {
			// Children move only when x changes sign, and then they are mirrored; Unity also
			// scales their offsets on any scale change.
			if (value.x * scale.x < 0)
				foreach (var t in Descendants()) t.pos.x = 2 * pos.x - t.pos.x;
			scale = value;
		}
	}

	public Transform GetChild(int index) => children[index];

	// World units; scale does not stretch the step.
	public void Translate(Vector3 translation) => position = pos + translation;

	internal IEnumerable<Transform> Descendants() => children.SelectMany(c => c.Descendants().Prepend(c)).ToList();
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public float magnitude => (float)Math.Sqrt(x * x + y * y);
	public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector2(0, 0);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public struct Color {
	/// <summary>
	/// This is a Color with no fields, not Unity's opaque green.
	/// </summary>
	public static Color green => new Color();
}
