/*
 * Shows a title image in three phases and then activates Next. Mode 1 fades in at 0.5 per second
 * until past 0.9, which takes about 1.8 seconds. Mode 2 holds until Wait passes 0.9, also about
 * 1.8 seconds. Mode 3 fades out at 0.8 per second until below 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleFadeScript : MonoBehaviour {

	public Image Image;
	public float ImageAlpha;
	public float Wait;
	public int Mode = 1;

	public GameObject Next;

	// Use this for initialization
	void Start () {
		Image.color = new Color (1f, 1f, 1f, 0f);
	}
	
	// Update is called once per frame
	void Update () {

		bool jump = Input.GetMouseButtonDown (0);
		float axisAttack = Input.GetAxis("PrimaryAttack");
		bool jump2 = Input.GetKeyDown ("joystick button 7");
		
		// A click, joystick button 7 or a nonzero attack axis skips straight to Next on that
		// frame.
		if (jump || axisAttack != 0f || jump2) {
			JumpNext ();
		}

		if (Mode == 1) {
			ImageAlpha = ImageAlpha + 0.5f*Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, ImageAlpha);

			if (ImageAlpha > 0.9f) {
				Mode = 2;
			}
		} else if (Mode == 2) {
			Wait = Wait + 0.5f*Time.deltaTime;

			if (Wait > 0.9f) {
				Mode = 3;
			}
		} else if (Mode == 3) {
			ImageAlpha = ImageAlpha - 0.8f*Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, ImageAlpha);
			
			if (ImageAlpha < 0.1f) {
				JumpNext ();
			}
		}
	}

	public void JumpNext (){
		Next.SetActive (true);
		gameObject.SetActive (false);
	}
}
