using UnityEngine;

public class SoundDelayScript : MonoBehaviour {

	public AudioSource mySound;

	public float Wait = 2f;
	float currentWait = 2f;

	// Use this for initialization
	void Start () {
		// Copies the Inspector value so the first play also waits the full delay.
		currentWait = Wait;
	}
	
	// Update is called once per frame
	void Update () {
		currentWait = currentWait - 1f*Time.deltaTime;

		if (currentWait < 0) {
			mySound.Play();
			// Resets to the full delay, so the sound repeats every Wait seconds.
			currentWait = Wait;
		}
	}
}
