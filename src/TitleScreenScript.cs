using UnityEngine;
using UnityEngine.UI;

public class TitleScreenScript : MonoBehaviour {

	public Image Image;
	public float ImageAlpha; 
	public int Mode = 1;
		//1 = Fade
		//2 = Wait

	public GameObject LoadLevel;
	public float Wait;
	private float LastAxisAttack;

	// Use this for initialization
	void Start () {
		Image.color = new Color (1f, 1f, 1f, 0f);
	}
	
	// Update is called once per frame
	void Update () {
		bool jump = Input.GetMouseButtonDown (0);
		float axisAttack = Input.GetAxis("PrimaryAttack");
		bool jump2 = Input.GetKeyDown ("joystick button 7");
						
		// The first press completes the fade; a later press activates LoadLevel straight away. A
		// held axis counts once, on the frame it leaves zero.
		if (jump || (axisAttack != 0f && LastAxisAttack == 0f) || jump2) {
			if (Mode == 1){
				ImageAlpha = 1f;
				Image.color = new Color (1f, 1f, 1f, ImageAlpha);
				Mode = 2;
			} else if (Mode == 2) {
				LoadLevel.SetActive (true);
			}
		}
		LastAxisAttack = axisAttack;

		if (Mode == 1){
			// At 0.2 per second the fade in takes about 4.5 seconds.
			ImageAlpha = ImageAlpha + 0.2f*Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, ImageAlpha);
			
			if (ImageAlpha > 0.9f) {
				Mode = 2;
			}
		} else if (Mode == 2) {
			Wait = Wait + 1f*Time.deltaTime;
			
			if (Wait > 2f) {
				// Fires every frame once the two seconds pass, so LoadLevel is set active
				// repeatedly.
				LoadLevel.SetActive (true);
			}
		}
	}
}
