// The start: a console host that does the engine's part for the game's scripts. It sets the build
// list, builds each scene in code as its scene file would, runs frames of 0.02 s and takes typed
// lines: tap NAME, stick X Y, wait SECONDS, send NAME METHOD. Art and sound are named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Game {
	static readonly Dictionary<GameObject, string> shown = new();

	public static void Main() {
		Start("Logo");
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Start(string scene) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.levels = new[] { "Logo", "Menu", "1", "2", "3" };
		Engine.build = s => { shown.Clear(); Build(s); };
		Engine.Load(scene);
		Report();
	}

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	public static void Run(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var target = w.Length > 1 ? Find(w[1]) : null;
		var touch = new PointerEventData();
		float x = 0, y = 0;
		bool numbers = w.Length > 1 && float.TryParse(w[1], out x) && (w.Length < 3 || float.TryParse(w[2], out y));
		if (w.Length == 2 && w[0] == "wait" && numbers) {
			for (int n = (int)Math.Round(x / Time.deltaTime); n > 0; n--) Engine.Frame();
		} else if (w.Length == 2 && w[0] == "tap" && target?.GetComponent<IPointerDownHandler>() != null) {
			Engine.Frame(() => {
				target.GetComponent<IPointerDownHandler>().OnPointerDown(touch);
				target.GetComponent<IPointerUpHandler>()?.OnPointerUp(touch);
			});
		} else if (w.Length == 3 && w[0] == "stick" && numbers && Find("stick")?.GetComponent<virtualJoystick>() is virtualJoystick stick) {
			var rect = stick.GetComponent<Image>().rectTransform;
			touch.position = new Vector2(rect.position.x + x * rect.sizeDelta.x / 2, rect.position.y + y * rect.sizeDelta.y / 2);
			Engine.Frame(() => {
				if (x == 0 && y == 0) stick.OnPointerUp(touch);
				else stick.OnDrag(touch);
			});
		} else if (w.Length == 3 && w[0] == "send" && target != null) {
			Engine.Frame(() => target.SendMessage(w[2]));
		} else {
			Console.WriteLine("unknown here: " + line);
			return;
		}
		Report();
	}

	// Prints what changed: per active object its position, the animator flags that are on, a hidden
	// sprite, a disabled script or collider.
	static void Report() {
		foreach (var o in shown.Keys.Where(o => !o.activeInHierarchy).ToList()) {
			Console.WriteLine(o.name + " gone");
			shown.Remove(o);
		}
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var p = o.transform.position;
			var line = $"{o.name} ({p.x:0.00}, {p.y:0.00})";
			foreach (var f in o.GetComponents<Animator>().SelectMany(a => a.parameters).Where(f => f.Value)) line += " " + f.Key;
			if (o.GetComponent<SpriteRenderer>()?.enabled == false) line += " hidden";
			foreach (var b in o.GetComponents<Behaviour>().Where(b => !b.enabled)) line += " off:" + b.GetType().Name;
			if (!shown.TryGetValue(o, out var old) || old != line) Console.WriteLine(line);
			shown[o] = line;
		}
	}
}
