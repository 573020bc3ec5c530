// A plain stand-in for Unity's built-in components, not Unity: animation, sound, movement,
// material, and the UI's image and text. Art is blank: a clip is only its name and length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AnimationState {
		public float speed = 1f;
		internal float length, time;
		internal bool playing;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		// Plays the first clip added at the end of the object's first frame.
		public bool playAutomatically;

		// An unknown clip gives null.
		public AnimationState this [string name] => states.TryGetValue (name, out var state) ? state : null;

		// Stands in for AddClip(AnimationClip, name): the clip is only its length in seconds.
		public void AddClip (string name, float length) {
			states [name] = new AnimationState { length = length };
		}

		// Stops the other clips and plays this one from its start.
		public bool Play (string name) {
			foreach (var state in states.Values)
				state.playing = false;
			states [name].time = 0f;
			states [name].playing = true;
			Engine.Happened.Add ((this, name));
			return true;
		}

		public void Stop (string name) {
			states [name].playing = false;
		}

		public bool IsPlaying (string name) => states [name].playing;

		// A clip plays for its length at its speed, then stops.
		internal void Advance (float deltaTime) {
			if (playAutomatically && states.Count > 0)
				Play (states.Keys.First ());
			playAutomatically = false;
			foreach (var state in states.Values)
				if (state.playing && (state.time += deltaTime * state.speed) >= state.length)
					state.playing = false;
		}
	}

	public class AudioSource : Behaviour {
		public void Play () {
			Engine.Happened.Add ((this, null));
		}
	}

	// No colliders: a move is the whole vector.
	public class CharacterController : Component {
		public void Move (Vector3 motion) {
			transform.position = transform.position + motion;
		}
	}

	public class Material {
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string name, Vector2 value) {
			offsets [name] = value;
		}

		public Vector2 GetTextureOffset (string name) => offsets.TryGetValue (name, out var value) ? value : new Vector2 ();
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}
}

namespace UnityEngine.UI {

	// An image is only its colour.
	public class Image : Behaviour {
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
