using UnityEngine;
using UnityEngine.UI;

public class RedscreenScript : MonoBehaviour {

	public Image Image;
	public float IncreaseRed; 

	// Use this for initialization
	void Start () {
		Image.color = new Color (1f, 1f, 1f, 0f);

		// Starts hidden; activating the object elsewhere starts the fade.
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		IncreaseRed = IncreaseRed + 0.5f*Time.deltaTime;
		Image.color = new Color (1f, 1f, 1f, IncreaseRed);

		if (IncreaseRed > 0.9f) {
			// Reloads the current scene after about 1.8 seconds of fading.
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
