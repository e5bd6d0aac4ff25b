// Stand-in for the Unity engine (not the engine): the frame loop, messages by name, Invoke, deferred
// Destroy with OnDestroy, and scene loading handed to the host; what a person would see or hear is
// printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
	public static readonly List<GameObject> objects = new();
	internal static readonly List<GameObject> destroyQueue = new();
	internal static readonly List<(MonoBehaviour script, string method, double at)> invokes = new();
	internal static double time;
	internal static string loading;
	internal static int loadedLevel;

	// The build list, and the host's builder of a named scene.
	public static string[] levels;
	public static Action<string> build;

	public static void Say(string line) => Console.WriteLine(line);

	// Calls a message by name, public or private; a script's exception is printed and the frame goes on.
	internal static void Send(MonoBehaviour script, string method, params object[] args) {
		var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		try {
			m?.Invoke(script, m.GetParameters().Length == 0 ? null : args);
		} catch (TargetInvocationException e) {
			Say("error in " + script.GetType().Name + "." + method + ": " + e.InnerException.Message);
		}
	}

	// Awake, once, for the scripts of an object that is active, and of its active children.
	internal static void Wake(GameObject o) {
		if (!o.activeInHierarchy) return;
		foreach (var m in o.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList()) {
			m.awoken = true;
			Send(m, "Awake");
		}
		foreach (var t in o.transform.Descendants()) Wake(t.gameObject);
	}

	static void Each(string method) {
		foreach (var m in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			if (m.enabled && m.gameObject.activeInHierarchy && (method == "Start") != m.started) {
				m.started = true;
				Send(m, method);
			}
	}

	// One frame of Time.deltaTime; the host's input is handled where the event system would be.
	public static void Frame(Action input = null) {
		foreach (var o in objects.ToList()) Wake(o);
		Each("Start");
		Each("FixedUpdate");
		Physics2D.Step();
		input?.Invoke();
		Each("Update");
		time += Time.deltaTime;
		foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList()) {
			invokes.Remove(i);
			if (!i.script.gameObject.destroyed) Send(i.script, i.method);
		}
		EndOfFrame();
	}

	public static void Load(string scene) {
		loading = scene;
		EndOfFrame();
	}

	static void EndOfFrame() {
		foreach (var o in destroyQueue.ToList()) {
			o.transform.parent = null;
			foreach (var t in o.transform.Descendants().Append(o.transform)) {
				if (!t.gameObject.destroyed)
					foreach (var m in t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken)) Send(m, "OnDestroy");
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}
		destroyQueue.Clear();
		if (loading == null) return;
		foreach (var o in objects) o.destroyed = true;
		objects.Clear();
		invokes.Clear();
		Physics2D.contacts.Clear();
		loadedLevel = Array.IndexOf(levels, loading);
		Say("scene " + loading + " loads");
		var scene = loading;
		loading = null;
		build(scene);
	}
}

public static class Application {
	public static int loadedLevel => Engine.loadedLevel;
	public static void LoadLevel(string name) => Engine.loading = name;
	public static void LoadLevel(int index) => Engine.loading = Engine.levels[index];
}

public static class Time {
	public static float deltaTime => 0.02f;
}

public static class Screen {
	public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) =>
		Engine.Say($"screen {width}x{height}{(fullscreen ? " fullscreen" : "")} {preferredRefreshRate} Hz");
}

public static class Debug {
	public static void Log(object message) => Engine.Say(message.ToString());
}

// Editor-only drawing: nothing to do.
public static class Gizmos {
	public static Color color;
	public static void DrawLine(Vector3 from, Vector3 to) { }
}

public class Camera : Behaviour {
	public float aspect;
	public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class Animator : Behaviour {
	public readonly SortedDictionary<string, bool> parameters = new();
	public void SetBool(string name, bool value) => parameters[name] = value;
	public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}

public class AudioClip : Object {
	public AudioClip(string name) { this.name = name; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public void Play() => Engine.Say("sound " + (clip ? clip.name : "none"));
}

public class SpriteRenderer : Component {
	public bool enabled = true;
}
