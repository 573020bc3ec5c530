using UnityEngine;

public class AnimationSlowDownScript : MonoBehaviour {

	public Animation _animation;

	// Use this for initialization
	void Start () {
		_animation = GetComponent<Animation> ();
		// Only the clip named "Animation" is slowed, to one twentieth of normal speed.
		_animation ["Animation"].speed = 0.05f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
