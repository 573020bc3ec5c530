/*
 * Fades a full-screen white image in or out and then activates Next. Start sets the starting alpha
 * for Mode 1 or 2. Update then moves the alpha by 1.5 per second until it crosses its threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneFader : MonoBehaviour {

	public int Mode = 1;
		//1 = once when triggered
		//2 = once when triggered - reverseall

	public Image Image;

	/// <summary>
	/// This holds the image's alpha, not a red value. At 1.5 per second, Mode 1 passes 0.9 after
	/// about 0.6 seconds.
	/// </summary>
	public float IncreaseRed;

	public GameObject Next;

	// Use this for initialization
	void Start () {
		if (Mode == 1) {
			Image.color = new Color (1f, 1f, 1f, 0f);
			IncreaseRed = 0;
		} else if (Mode == 2) {
			Image.color = new Color (1f, 1f, 1f, 1f);
			IncreaseRed = 1f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Mode == 1) {
			IncreaseRed = IncreaseRed + 1.5f * Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, IncreaseRed);

			if (IncreaseRed > 0.9f) {
				Image.color = new Color (1f, 1f, 1f, 1f);

				if (Next != null) {
					Next.SetActive(true);
				}
			}
		} else if (Mode == 2) {
			IncreaseRed = IncreaseRed - 1.5f * Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, IncreaseRed);

			if (IncreaseRed < 0.1f) {
				// Mode 2 turns this object off once the alpha is below 0.1, so its fade-out runs
				// only once.
				gameObject.SetActive(false);
				if (Next != null) {
					Next.SetActive(true);
				}
			}
		} else if (Mode == 3) {
			IncreaseRed = IncreaseRed + 1.5f * Time.deltaTime;
			Image.color = new Color (1f, 1f, 1f, IncreaseRed);
			
			if (IncreaseRed > 0.9f) {
				gameObject.SetActive(false);
				if (Next != null) {
					Next.SetActive(true);
				}
			}
		}
	}
}
