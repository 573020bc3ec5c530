/*
 * A one-shot step: it snaps CamObject to NewPos, disables itself and activates Next.
 */
using UnityEngine;

public class TurnCameraScript : MonoBehaviour {

	public Transform CamObject;
	public Transform NewPos;

	public GameObject Next;

	// Use this for initialization
	void Start () {
		CamObject.position = NewPos.position;
		CamObject.rotation = NewPos.rotation;

		gameObject.SetActive (false);
		Next.SetActive (true);
	}
}
