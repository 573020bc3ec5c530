/*
 * Fades a white image in and then loads the scene chosen by Level. The alpha rises 1.5 per second,
 * so after about 0.6 seconds it passes 0.9 and the load starts. Any other Level value loads
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOutFadeScript : MonoBehaviour {

	public Image Image;
	public float IncreaseRed; 

	public int Level = 1;
		//0 = IntroCutscene
		//1 = Sight
		//2 = Submarine
		//3 = Final

	// Use this for initialization
	void Start () {
		Image.color = new Color (1f, 1f, 1f, 0f);
		IncreaseRed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		IncreaseRed = IncreaseRed + 1.5f*Time.deltaTime;
		Image.color = new Color (1f, 1f, 1f, IncreaseRed);

		if (IncreaseRed > 0.9f) {
			Image.color = new Color (1f, 1f, 1f, 1f);
			
			if (Level == 0)
				Application.LoadLevel("IntroCutscene");
			else if (Level == 1)
				Application.LoadLevel("SightHQ");
			else if (Level == 2)
				Application.LoadLevel("Submarine");
			else if (Level == 3)
				Application.LoadLevel("Final");
		}
	}
}
