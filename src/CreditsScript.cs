using UnityEngine;

public class CreditsScript : MonoBehaviour {

	public Transform Creditsroll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Moves up 25 units per second, so passing y 800 from y 0 takes 32 seconds.
	    Creditsroll.position = Creditsroll.position + new Vector3 (0f, +25f * Time.deltaTime, 0);

		if (Creditsroll.position.y > 800f) {
			Application.LoadLevel ("Intro");
		}
	}
}
