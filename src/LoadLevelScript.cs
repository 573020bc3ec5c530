using UnityEngine;

public class LoadLevelScript : MonoBehaviour {

	public int LevelLoad = 1;

	// Use this for initialization
	void Start () {
		// Loads the scene as soon as this object becomes active; other values load nothing.
		if (LevelLoad == 1) {
			Application.LoadLevel("Casino");
		} else if (LevelLoad == 2) {
			Application.LoadLevel("Credits");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
