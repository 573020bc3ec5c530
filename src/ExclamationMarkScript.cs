using UnityEngine;

public class ExclamationMarkScript : MonoBehaviour {

	public float Wait;
	public float GoalTime = 1f;
	
	// Update is called once per frame
	void Update () {
		Wait = Wait + 1f * Time.deltaTime;

	
		// Deactivates after GoalTime seconds; callers reset Wait to show it again.
		if (Wait > GoalTime) {
			gameObject.SetActive(false);
		}
	}
}
