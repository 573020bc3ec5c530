using UnityEngine;

public class DoorScript : MonoBehaviour {

	public int Mode = 1;
		//1 = Closed
		//2 = Wait
		//3 = Open

	public Transform DoorAngle;
	public Transform FinishedDoorAngle;

	private float Speed = 0.025f;

	public int NewWay;
	public int NewCurrentWaypointNumber;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Any mode above 1 opens the door, and OpenDoor forces mode 3.
		if (Mode > 1) {
			OpenDoor();
		}
	}

	public void OpenDoor(){
		Mode = 3;
		// Each frame the door turns by Speed of the angle still left, so it swings to a smooth stop.
		DoorAngle.rotation = Quaternion.Lerp(DoorAngle.rotation, FinishedDoorAngle.rotation, Speed);
	}


}
