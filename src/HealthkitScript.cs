using UnityEngine;

public class HealthkitScript : MonoBehaviour {

	public int Mode = 1; 

	public GameObject myModel;
	public GameObject Explosion;
	public GameObject HealthGain;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (myModel.activeSelf){
			// Rotates one degree per frame, so the spin rate depends on the frame rate.
			myModel.transform.Rotate(0f, 1f, 0f);
		}
	}

	public void Hurt(){
		// A shot pickup sets Mode to 0 and explodes; collecting leaves Mode unchanged.
		Mode = 0;
		myModel.SetActive (false);
		Explosion.SetActive (true);
	}

	public void Collect(){
		myModel.SetActive (false);
		HealthGain.SetActive (true);
	}
}
