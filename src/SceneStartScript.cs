/*
 * Logs at scene start and keeps the screen from sleeping.
 */
using UnityEngine;

public class SceneStartScript : MonoBehaviour
{
	public void Start()
	{
		Debug.Log("Android");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void Update()
	{
	}
}
