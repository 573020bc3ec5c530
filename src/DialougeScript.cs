using UnityEngine;
using UnityEngine.UI;

public class DialougeScript : MonoBehaviour {

	public string EinzugebenderText;
	public string BereitsEingegebenerText;
	public float TypeWait;
	public int i;
	public GameObject DialogObject;
	public Text DialogText;
	public GameObject Next;
	public GameObject ExtraObject;
	private float LastAxisAttack;

	// Use this for initialization
	void Start () {
		DialogObject.SetActive (true);
		DialogText.text = string.Empty;

		if (ExtraObject != null) {
			ExtraObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		TypeText ();
	}

	public void TypeText (){
		// Indexing by i assumes the typed text is always a prefix of the full text, with i equal
		// to its length.
		if (BereitsEingegebenerText.Length < EinzugebenderText.Length) {
			if (TypeWait > 2f){
				BereitsEingegebenerText = BereitsEingegebenerText + EinzugebenderText[i];
				i = i + 1;
				TypeWait = 0;
			}
			// At 80 per second the wait passes 2 about every 0.025 seconds, roughly 40 characters
			// per second, capped at one per frame.
			TypeWait = TypeWait + 80f*Time.deltaTime;
		}

		bool jump = Input.GetMouseButtonDown (0);
		float axisAttack = Input.GetAxis("PrimaryAttack");
		bool jump2 = Input.GetKeyDown ("joystick button 7");

		// The first press completes the text; only a press after that moves on. A held axis
		// counts once, on the frame it leaves zero.
		if (jump || (axisAttack != 0f && LastAxisAttack == 0f) || jump2) {
			if (BereitsEingegebenerText == EinzugebenderText) {
				JumpNext ();
			} else {
				// i is not advanced here, but the length check above already stops further typing.
				BereitsEingegebenerText = EinzugebenderText;
			}
		}
		LastAxisAttack = axisAttack;

		DialogText.text = BereitsEingegebenerText;
	}

	public void JumpNext (){
		// Next must be assigned or this call throws before this object is hidden.
		Next.SetActive (true);
		gameObject.SetActive (false);
		DialogObject.SetActive (false);

		if (ExtraObject != null) {
			ExtraObject.SetActive(false);
		}
	}
}
