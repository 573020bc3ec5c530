// The host's part: starts the game in a scene, runs frames of 1/60 s, takes the player's steps
// from standard input and prints what the screen shows and what sounds after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host {

	public const float FrameTime = 1f / 60f;
	// A push on the stick holds its axis for a tenth of a second, as a real press does.
	const int StickFrames = 6;
	Dictionary<GameObject, bool> shown;
	Dictionary<string, string> view;

	public Host (string scene) {
		Engine.BuildOrder = Scenes.BuildOrder;
		Engine.BuildScene = Scenes.Build;
		Engine.Start (scene);
		Engine.Happened.Clear ();
		Look ();
	}

	// click, start, stick or wait S; gives what the player saw and heard since the step before.
	public List<string> Step (string line) {
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var frames = 1;
		if (line == "click")
			Input.MouseButtonsDown.Add (0);
		else if (line == "start")
			Input.KeysDown.Add ("joystick button 7");
		else if (line == "stick")
			frames = StickFrames;
		else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out var seconds))
			frames = (int)Math.Round (seconds / FrameTime);
		else
			return new List<string> { "unknown step: " + line };
		var output = new List<string> ();
		for (var i = 0; i < frames; i++) {
			if (line == "stick")
				Input.Axes ["PrimaryAttack"] = 1f;
			Frame (output);
		}
		var now = View ();
		output.AddRange (now.Where (seen => !view.TryGetValue (seen.Key, out var before) || before != seen.Value).Select (seen => seen.Value));
		view = now;
		return output;
	}

	void Frame (List<string> output) {
		Engine.Frame (FrameTime);
		foreach (var (source, what) in Engine.Happened)
			output.Add (source switch {
				AudioSource sound => "sound " + sound.gameObject.name,
				Animation clips => $"{clips.gameObject.name} plays {what} at speed {clips [what].speed:0.##}",
				_ => "load " + what
			});
		var loaded = Engine.Happened.Any (happened => happened.source == null);
		Engine.Happened.Clear ();
		if (loaded) {
			Look ();
			return;
		}
		foreach (var (o, was) in shown) {
			var active = o.activeSelf && Engine.Objects.Contains (o);
			if (active != was)
				output.Add ((active ? "+" : "-") + o.name);
		}
		shown = Shown ();
	}

	void Look () {
		shown = Shown ();
		view = View ();
	}

	static Dictionary<GameObject, bool> Shown () => Engine.Objects.ToDictionary (o => o, o => o.activeSelf);

	// Adding 0.0 turns a rounded -0 into 0.
	static string Round (double value, int decimals) => (Math.Round (value, decimals) + 0.0).ToString ("F" + decimals);

	// One line for each thing shown; a line that differs from the last step's is printed.
	static Dictionary<string, string> View () {
		var view = new Dictionary<string, string> {
			["screen"] = Screen.sleepTimeout == SleepTimeout.NeverSleep ? "screen never sleeps" : "screen may sleep"
		};
		foreach (var o in Engine.Objects) {
			var place = o.transform.localPosition;
			var forward = o.transform.localRotation * new Vector3 (0f, 0f, 1f);
			view [o.name + " at"] = $"{o.name} at ({Round (place.x, 2)}, {Round (place.y, 2)}, {Round (place.z, 2)})";
			view [o.name + " faces"] = $"{o.name} faces {Round (Math.Atan2 (forward.x, forward.z) * 180.0 / Math.PI, 0)}";
			if (!o.activeSelf)
				continue;
			if (o.GetComponent<Image> () is Image image)
				view [o.name + " alpha"] = $"{o.name} alpha {Round (image.color.a, 1)}";
			if (o.GetComponent<Text> () is Text text)
				view [o.name + " text"] = $"{o.name} text \"{text.text}\"";
			if (o.GetComponent<Renderer> () is Renderer renderer)
				view [o.name + " offset"] = $"{o.name} texture offset {Round (renderer.material.GetTextureOffset ("_MainTex").x, 2)}";
		}
		return view;
	}
}

public static class Program {

	public static void Main (string[] args) {
		var host = new Host (args.Length > 0 ? args [0] : "Intro");
		Console.WriteLine ("load " + Engine.Scene);
		for (var line = Console.ReadLine (); line != null; line = Console.ReadLine ()) {
			Console.WriteLine ("> " + line);
			host.Step (line.Trim ()).ForEach (Console.WriteLine);
		}
	}
}
