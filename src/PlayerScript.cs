/*
 * Drives a player who walks along one of three waypoint paths, stops at waypoints tied to an
 * enemy, health kit or door, and shoots using the mouse, an input axis or a controller button.
 * Update handles shot input first, which sets Shooting for that frame only. It then dispatches on
 * Mode to walking or to one object handler, or to the victory sequence once Victory is nonzero.
 * WhichWayAreWeGoing maps WhichWay and currentWaypoint to the current waypoint and sets Victory
 * when the path runs out. The object handlers act on 2 second steps of HandleTime and hand control
 * back by setting Mode to 1 and marking the waypoint type as 1. CheckAmmo and CheckHP mirror Ammo
 * and HP onto HUD objects, and the WeaponHandScript on GunHand is given the gun mode and told of
 * shots, reloads and death.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour 
{
	/// <summary>
	/// Expected range is 0 to 4, one HUD icon per point; CheckHP updates the HUD only for values in
	/// that range.
	/// </summary>
	public int HP= 4;
	public GameObject HPHUD1;
	public GameObject HPHUD2;
	public GameObject HPHUD3;
	public GameObject HPHUD4;
	public GameObject RedScreen;

	/// <summary>
	/// Counts every bullet fired; HandleVictory compares it with BulletGoal to grant the second and
	/// third awards.
	/// </summary>
	public int ShotBullets;

	/// <summary>
	/// 0 while playing; WhichWayAreWeGoing sets it to 1 at the end of the path, and HandleVictory
	/// then raises it by one each second.
	/// </summary>
	public int Victory;
	public int BulletGoal;
	public GameObject GoalHud;
	public GameObject Award1;
	public GameObject Award2;
	public GameObject Award3;

	public int Ammo= 6;
	public GameObject AmmoHUD0;
	public GameObject AmmoHUD1;
	public GameObject AmmoHUD2;
	public GameObject AmmoHUD3;
	public GameObject AmmoHUD4;
	public GameObject AmmoHUD5;
	public GameObject AmmoHUD6;

	/// <summary>
	/// 0 idle, 1 walking, 2 enemy, 3 health kit, 4 door; copied from the reached waypoint's
	/// WaypointType.
	/// </summary>
	public int Mode;
	public GameObject currentObject;
	/// <summary>
	/// Latches to 1 once FaceObject has turned within 12 degrees of the object, and is cleared only
	/// on arrival at a waypoint; the handlers wait until then.
	/// </summary>
	public int Interaction;
	/// <summary>
	/// Seconds accumulated by the object handlers and by HandleVictory, and reset each time one of
	/// their timed steps fires.
	/// </summary>
	public float HandleTime;
	public Transform GunHand;
	/// <summary>
	/// 1 only during the frame in which a bullet was fired.
	/// </summary>
	public int Shooting;

	public float speed = 3;
	/// <summary>
	/// Selects the path: 1 is Waypoint, 2 is AlternateWaypoint1, 3 is AlternateWaypoint2.
	/// </summary>
	public int WhichWay = 1;
	public Transform[] Waypoint;
	public Transform[] AlternateWaypoint1;
	public Transform[] AlternateWaypoint2;
	public bool loop;
	public float dampingLook = 6.0f;
	public float pauseDuration; 
	/// <summary>
	/// Time.time at which the pause at a waypoint began; 0 means no pause is running.
	/// </summary>
	float curTime;
	int currentWaypoint = 0;
	CharacterController character;

	public GameObject GunFire;
	public AudioSource GunShotSound;
	public AudioSource ReloadSound;

	public GameObject LevelEndFade;

	public void Start()
	{
		character = GetComponent(typeof(CharacterController)) as CharacterController;	
		CheckAmmo();
		CheckHP();
	}
	
	public void Update()
	{
		// Shot input is handled before the Mode dispatch, so the handlers see Shooting in the same
		// frame.
		Shooting = 0;

		bool Shot = Input.GetMouseButtonDown (0);
		float ArcadeStickInput = Input.GetAxis("PrimaryAttack");
		bool XBoxShotButton =  Input.GetKeyDown("joystick button 7");
		int GunWhatsHappeningShooting = GunHand.gameObject.GetComponent<WeaponHandScript>().Shooting;
		int GunWhatsHappeningReload = GunHand.gameObject.GetComponent<WeaponHandScript>().Reloading;

		// Any of the three inputs fires only if the gun is neither shooting nor reloading, HP is
		// above 0 and no victory sequence is running.
		if((Shot && GunWhatsHappeningShooting == 0 && GunWhatsHappeningReload == 0 && HP > 0 && Victory == 0) || //..................Mouse Click
		   (ArcadeStickInput != 0 && GunWhatsHappeningShooting == 0 && GunWhatsHappeningReload == 0 && HP > 0 && Victory == 0) || //ACADE stick.................
		   (XBoxShotButton && GunWhatsHappeningShooting == 0 && GunWhatsHappeningReload == 0 && HP > 0 && Victory == 0) ) //XBox 360 controller button
		{
			// With Ammo at 0 the trigger starts a reload through WeaponHandScript instead of
			// firing.
			if(Ammo > 0)
			{
				GunShotSound.Play();
				GunHand.gameObject.GetComponent<WeaponHandScript>().ShootNow();
				GunFire.SetActive(true);
				GunFire.gameObject.GetComponent<ExclamationMarkScript>().Wait = 0;
				Shooting = 1;
				Ammo --;
				ShotBullets ++;
				CheckAmmo();
			}
			else
			{
				ReloadSound.Play();
				GunHand.gameObject.GetComponent<WeaponHandScript>().ReloadNow();
			}		
		}

		if(Victory == 0)
		{
			if(Mode == 1){
				WalkToNextSpot();
			}else if(Mode == 2){
					FaceObject();
					HandleEnemy();
			}else if(Mode == 3){
					FaceObject();
					HandleHealthKit();
			}else if(Mode == 4){
					FaceObject();
					HandleDoor();
			}
		}else{
			HandleVictory();
		}
	}

	public void WalkToNextSpot()
	{
		Transform CurrentWaypoint = WhichWayAreWeGoing();
		Vector3 Destination = CurrentWaypoint.position;
		Vector3 move = Destination - transform.position;	
		// Within 0.05 units the waypoint counts as reached, and its WaypointType decides the next
		// mode.
		if(move.magnitude < 0.05f){
			Mode = CurrentWaypoint.GetComponent<WaypointScript>().WaypointType; //Either waypoint of a task	
			if(Mode == 0){ //end of waypoints
				GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 0;
			}else if(Mode == 1){ //waypoint
				GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 1;
				// GetNextWaypoint advances only after pauseDuration, so until then each frame
				// lands here again with Mode 1, which holds the player at the waypoint.
				GetNextWaypoint();
			}else if(Mode == 2 || Mode == 3 || Mode == 4){ //Object Mode
				GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 0;
				currentObject = CurrentWaypoint.GetComponent<WaypointScript>().myObject;
				CurrentWaypoint.GetComponent<WaypointScript>().myObject.SetActive(true);
				HandleTime = 0;
				Interaction = 0;
				FaceObject();
			}else if(Mode == 5){ // change Waypoint
				GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 1;
				WhichWay = CurrentWaypoint.GetComponent<WaypointScript>().NewWay;
				currentWaypoint = CurrentWaypoint.GetComponent<WaypointScript>().NewCurrentPoint;

				// With pauseDuration 0 the index advances at once, so walking resumes at
				// NewCurrentPoint + 1 on the new path.
				GetNextWaypoint();
				Mode = 1;
			}
		}else{
			var rotation = Quaternion.LookRotation(Destination - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * dampingLook);
			character.Move(move.normalized * speed * Time.deltaTime);
			float Distance = Quaternion.Angle(transform.rotation, rotation);
			// Once the body is within 3 degrees of the target, the gun follows the body's aim at
			// double damping; before that it turns at half damping toward the destination from its
			// own position, keeping only the y and w quaternion parts.
			if(Distance < 3f)
			{
				GunHand.rotation = Quaternion.Slerp(GunHand.rotation,rotation, Time.deltaTime * dampingLook * 2);
			}else{
				var gunRotation = Quaternion.LookRotation(Destination - GunHand.position);
				gunRotation.z = 0;
				gunRotation.x = 0;
				GunHand.rotation = Quaternion.Slerp(GunHand.rotation,gunRotation, Time.deltaTime * dampingLook / 2);
			}
		}
	}
	
	public void GetNextWaypoint()
	{
	  // Example: pauseDuration 2 and arrival at time 10 give curTime 10, and the index advances on
	  // the first call at time 12 or later.
	  if(curTime == 0) curTime = Time.time;
	  if (Time.time - curTime >= pauseDuration) {
	     currentWaypoint ++;
	     curTime = 0;
	  }
	}

	public void FaceObject()
	{
		var Rotation = Quaternion.LookRotation(currentObject.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation,Rotation, Time.deltaTime * dampingLook);
		float Distance = Quaternion.Angle(transform.rotation, Rotation);
		if(Distance < 12f && Interaction == 0)
		{
			Interaction = 1;
		}
		GunHand.rotation = Quaternion.Slerp(GunHand.rotation,Rotation, Time.deltaTime * dampingLook);
	}

	public void HandleEnemy()
	{
		EnemyScript EnemyHandle = currentObject.GetComponent<EnemyScript>();
		// The state is read once at the top, so a Hurt in this frame affects the timed check only
		// on later frames.
		int EnemyState = EnemyHandle.Mode;
		
		if(Interaction == 1){			
			if(EnemyState == 0){
				EnemyHandle.InteractionStart();
			}
			if(Shooting == 1 && EnemyState != 2){
				EnemyHandle.Hurt();
			}
			HandleTime += 1f * Time.deltaTime;	
			// Every 2 seconds an enemy in state 2 or 3 releases the player, while one in state 1
			// attacks for 1 HP unless its Hit animation is playing.
			if(HandleTime > 2f)
			{
				if(EnemyState == 3 || EnemyState == 2){
					Mode = 1;
					GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 1;
					Transform Waypoint = WhichWayAreWeGoing();
					// Marking the waypoint as type 1 makes the next walk frame treat it as a plain
					// waypoint and move on instead of re-entering this handler.
					Waypoint.GetComponent<WaypointScript>().WaypointType = 1;
				}else if(EnemyState == 1){
					if(!EnemyHandle._animation.IsPlaying("Hit")){
						EnemyHandle.Attack();
						HP --;
						CheckHP();
					}	
				}
				HandleTime = 0;
			}
		}
	}
	
	public void HandleHealthKit()
	{
		HealthkitScript HPKit = currentObject.GetComponent<HealthkitScript>();
		int State = HPKit.Mode;
		Transform Waypoint = WhichWayAreWeGoing();
		
		if(Interaction == 1){			
			if(Shooting == 1 && State == 1){
				HPKit.Hurt();
			}
			HandleTime += 1f * Time.deltaTime;	
			if(HandleTime > 2f)
			{
				// State 0 removes the kit without healing; state 1 collects it.
				if(State == 0){
					Destroy(currentObject.gameObject);
					Mode = 1;
					Waypoint.GetComponent<WaypointScript>().WaypointType = 1;
				}else if(State == 1){ //If getting it
					HPKit.Collect();
					Mode = 1;
					GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 1;
					Waypoint.GetComponent<WaypointScript>().WaypointType = 1;
					// HP below 3 is set to 3; a kit never lowers it.
					if(HP < 3){
						HP = 3;
					}
					CheckHP();
				}	
				HandleTime = 0;
			}
		}
	}

	public void HandleDoor()
	{
		DoorScript DrHandle = currentObject.GetComponent<DoorScript>();
		int DoorState = DrHandle.Mode;
		Transform Waypoint = WhichWayAreWeGoing();

		if(Interaction == 1){			
			if(Shooting == 1 && DoorState == 1){
				DrHandle.OpenDoor();
			}
			HandleTime += 1f * Time.deltaTime;	
			if(HandleTime > 2f)
			{
				// A door in state 1 lets the walk resume; state 3 switches to the door's path and
				// index; any other state keeps waiting.
				if(DoorState == 1){ //Door Open
					Mode = 1;
					Waypoint.GetComponent<WaypointScript>().WaypointType = 1;
				}else if(DoorState == 3){ //Alternate Path
					Mode = 1;
					GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 1;
					WhichWay = DrHandle.NewWay;
					currentWaypoint = DrHandle.NewCurrentWaypointNumber;
					// The waypoint is looked up again so the type 1 mark lands on the new path.
					Waypoint = WhichWayAreWeGoing();
					Waypoint.GetComponent<WaypointScript>().WaypointType = 1;
				}
				HandleTime = 0;
			}
		}
	}

	public void CheckAmmo()
	{
		// Exactly one of the seven ammo objects is shown, the one matching Ammo; other values
		// leave the HUD unchanged.
		if(Ammo == 0){
			AmmoHUD0.SetActive(true);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 1){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(true);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 2){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(true);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 3){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(true);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 4){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(true);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 5){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(true);
			AmmoHUD6.SetActive(false);
		}else if(Ammo == 6){
			AmmoHUD0.SetActive(false);
			AmmoHUD1.SetActive(false);
			AmmoHUD2.SetActive(false);
			AmmoHUD3.SetActive(false);
			AmmoHUD4.SetActive(false);
			AmmoHUD5.SetActive(false);
			AmmoHUD6.SetActive(true);
		}
	}

	public void CheckHP()
	{
		// HP icons are cumulative, so HP 2 shows icons 1 and 2; at 0 the gun is marked dead and
		// the red screen appears.
		if(HP == 0){
			HPHUD1.SetActive(false);
			HPHUD2.SetActive(false);
			HPHUD3.SetActive(false);
			HPHUD4.SetActive(false);
			GunHand.gameObject.GetComponent<WeaponHandScript>().Dead = 1;
			RedScreen.SetActive(true);
		}else if(HP == 1){
			HPHUD1.SetActive(true);
			HPHUD2.SetActive(false);
			HPHUD3.SetActive(false);
			HPHUD4.SetActive(false);
		}else if(HP == 2){
			HPHUD1.SetActive(true);
			HPHUD2.SetActive(true);
			HPHUD3.SetActive(false);
			HPHUD4.SetActive(false);
		}else if(HP == 3){
			HPHUD1.SetActive(true);
			HPHUD2.SetActive(true);
			HPHUD3.SetActive(true);
			HPHUD4.SetActive(false);
		}else if(HP == 4){
			HPHUD1.SetActive(true);
			HPHUD2.SetActive(true);
			HPHUD3.SetActive(true);
			HPHUD4.SetActive(true);
		}
	}

	public Transform WhichWayAreWeGoing()
	{
		// Stays null if WhichWay is not 1, 2 or 3.
		Transform ReturnValue = null;
		if(WhichWay == 1)
		{
			// An index equal to the array length means the path is used up: Victory is set and the
			// last waypoint is returned instead, so length 5 with index 5 returns element 4.
			if(currentWaypoint == Waypoint.Length)
			{
				Victory = 1;
			}
		}else if(WhichWay == 2)
		{
			if(currentWaypoint == AlternateWaypoint1.Length)
			{
				Victory = 1;
			}
		}else if(WhichWay == 3)
		{
			if(currentWaypoint == AlternateWaypoint2.Length)
			{
				Victory = 1;
			}
		}

		if(Victory == 0)
		{
			if(WhichWay == 1)
			{
				ReturnValue = Waypoint[currentWaypoint];
			}else if(WhichWay == 2)
			{
				ReturnValue = AlternateWaypoint1[currentWaypoint];
			}else if(WhichWay == 3)
			{
				ReturnValue = AlternateWaypoint2[currentWaypoint];
			}
		}else{
			if(WhichWay == 1)
			{
				ReturnValue = Waypoint[currentWaypoint-1];
			}else if(WhichWay == 2)
			{
				ReturnValue = AlternateWaypoint1[currentWaypoint-1];
			}else if(WhichWay == 3)
			{
				ReturnValue = AlternateWaypoint2[currentWaypoint-1];
			}
		}
		return(ReturnValue);
	}

	public void HandleVictory()
	{
		GunHand.gameObject.GetComponent<WeaponHandScript>().GunMode = 0;
		GoalHud.SetActive(true);
		HandleTime += 1f * Time.deltaTime;	
		// Each second one step runs: 1 always grants Award1, 2 grants Award2 if ShotBullets is at
		// most BulletGoal + BulletGoal/2 with integer division (BulletGoal 5 allows 7), 3 grants
		// Award3 if ShotBullets is at most BulletGoal, 4 does nothing and 5 shows LevelEndFade.
		if(HandleTime > 1f)
		{
			if(Victory == 1){
				GunShotSound.Play();
				Award1.SetActive(true);
			}else if(Victory == 2){
				if(ShotBullets <= BulletGoal + BulletGoal/2)
				{
					GunShotSound.Play();
					Award2.SetActive(true);
				}
			}else if(Victory == 3){
				if(ShotBullets <= BulletGoal)
				{
					GunShotSound.Play();
					Award3.SetActive(true);
				}
			}else if(Victory == 5){
				LevelEndFade.SetActive(true);
			}
			HandleTime = 0;
			// Victory keeps rising past 5, so later steps do nothing.
			Victory ++;
		}
	}
}
