// A plain stand-in for Unity's static services, not Unity: time, input, levels, random numbers,
// the screen and the log. The frame loop (Engine) sets time and clears input; the host sets input.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	// A press lasts one frame; the host sets a held axis again each frame.
	public static class Input {
		public static readonly HashSet<int> MouseButtonsDown = new HashSet<int> ();
		public static readonly HashSet<string> KeysDown = new HashSet<string> ();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float> ();

		public static bool GetMouseButtonDown (int button) => MouseButtonsDown.Contains (button);
		public static bool GetKeyDown (string name) => KeysDown.Contains (name);
		public static float GetAxis (string axisName) => Axes.TryGetValue (axisName, out var value) ? value : 0f;

		internal static void Clear () {
			MouseButtonsDown.Clear ();
			KeysDown.Clear ();
			Axes.Clear ();
		}
	}

	// A level loads after the frame; loadedLevel is its place in the build order.
	public static class Application {
		public static int loadedLevel => Array.IndexOf (Engine.BuildOrder, Engine.Scene);

		public static void LoadLevel (string name) {
			Engine.LevelToLoad = name;
		}

		public static void LoadLevel (int index) {
			Engine.LevelToLoad = Engine.BuildOrder [index];
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		// The upper bound is exclusive.
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		// -2 is the system's own setting.
		public static int sleepTimeout = -2;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}
