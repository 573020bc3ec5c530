using UnityEngine;

public class WaypointScript  : MonoBehaviour
{
	public int WaypointType = 1; //1 is normal, 2 Enemy, 3 Healthkit, 4 Door
	public GameObject myObject;

	//For Mode 5 moving between waypoints
	public int NewWay;
	/// <summary>
	/// NewWay picks the path, 1 to 3; NewCurrentPoint is the index on it.
	/// </summary>
	public int NewCurrentPoint;
}
