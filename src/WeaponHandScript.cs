/*
 * Moves the held weapon between marker transforms to animate walking, shooting, reloading and
 * dying. Update runs one behaviour per frame, checking Dead first, then Shooting, Reloading and
 * GunMode, so a running shot delays a reload. ShootNow and ReloadNow reset the shared step counter
 * and timer before raising their flag. Each sequence clears its own flag when it ends.
 */
using UnityEngine;

public class WeaponHandScript : MonoBehaviour {

	public int Dead;
	public int Shooting;
	public int GunMode;

	public Transform WeaponPos0; 
	public Transform WeaponPos1;
	public Transform WeaponPos2;
	public int WeaponMovePos;
	public float WeaponMoveWait;
	public float Speed = 1f;

	public Transform GunArm;
	public Transform ShootPos;
	public int Reloading;

	public GameObject Player;
	public Transform ReloadPos;
	
	// Update is called once per frame
	void Update () {
		if (Dead == 1) {
			Dyeing();
		} else if (Shooting == 1) {
			Shoot ();
		} else if (Reloading == 1) {
			Reload ();
		} else if (GunMode == 1) {
			MoveGunBeimWalken ();
		} else if (GunMode == 0) {
			WeaponHoldstill ();
		}
	}

	public void ShootNow (){
		WeaponMovePos = 0;
		WeaponMoveWait = 0;
		Shooting = 1;
	}

	public void MoveGunBeimWalken(){
		// Each Lerp moves the weapon by a deltaTime*Speed share of the distance left, so it eases
		// toward the target.
		if (WeaponMovePos == 0) {
			transform.position = Vector3.Lerp (transform.position, WeaponPos0.position, Time.deltaTime*Speed);
		} else if (WeaponMovePos == 1) {
			transform.position = Vector3.Lerp (transform.position, WeaponPos1.position, Time.deltaTime*Speed);
		} else if (WeaponMovePos == 2) {
			transform.position = Vector3.Lerp (transform.position, WeaponPos2.position, Time.deltaTime*Speed);
		} else if (WeaponMovePos == 3) {
			// Step 3 returns to WeaponPos1, so the bob visits 0, 1, 2, 1 and repeats. Each step
			// lasts 0.2 seconds (0.4 at 2 per second), so one full cycle takes 0.8 seconds.
			transform.position = Vector3.Lerp (transform.position, WeaponPos1.position, Time.deltaTime*Speed);
		}

		WeaponMoveWait = WeaponMoveWait + 2f*Time.deltaTime;

		if (WeaponMoveWait > 0.4f) {
			WeaponMovePos = WeaponMovePos + 1;
			if (WeaponMovePos == 4){
				WeaponMovePos = 0;
			}
			WeaponMoveWait = 0;
		}
	}

	public void WeaponHoldstill(){
		transform.position = Vector3.Lerp (transform.position, WeaponPos1.position, Time.deltaTime*2f);
	}

	public void Shoot(){
		if (WeaponMovePos == 0) {
			transform.position = Vector3.Lerp (transform.position, ShootPos.position, Time.deltaTime*20f);
		} else if (WeaponMovePos == 1) {
			transform.position = Vector3.Lerp (transform.position, WeaponPos1.position, Time.deltaTime*20f);
		}

		WeaponMoveWait = WeaponMoveWait + 3f*Time.deltaTime;
		
		// Each shot step lasts about 0.067 seconds (0.2 at 3 per second): out to ShootPos, back to
		// WeaponPos1, then Shooting clears.
		if (WeaponMoveWait > 0.2f) {
			WeaponMovePos = WeaponMovePos + 1;
			if (WeaponMovePos == 2){
				WeaponMovePos = 0;
				Shooting = 0;
			}
			WeaponMoveWait = 0;
		}
	}

	public void ReloadNow (){
		WeaponMovePos = 0;
		WeaponMoveWait = 0;
		Reloading = 1;
	}
	
	public void Reload(){
		// Step 1 has no target, so the weapon rests near ReloadPos. Entering step 2 refills Ammo
		// to 6 and calls CheckAmmo on the player. At 0.7 seconds per step, the whole reload takes
		// about 2.1 seconds.
		if (WeaponMovePos == 0) {
			transform.position = Vector3.Lerp (transform.position, ReloadPos.position, Time.deltaTime*10f);
		} else if (WeaponMovePos == 2) {
			transform.position = Vector3.Lerp (transform.position, WeaponPos1.position, Time.deltaTime*10f);
		}
		
		WeaponMoveWait = WeaponMoveWait + 1f*Time.deltaTime;
		
		if (WeaponMoveWait > 0.7f) {
			WeaponMovePos = WeaponMovePos + 1;
			if (WeaponMovePos == 2){
				Player.gameObject.GetComponent<PlayerScript>().Ammo = 6;
				Player.gameObject.GetComponent<PlayerScript>().CheckAmmo();
			} else if (WeaponMovePos == 3){
				WeaponMovePos = 0;
				Reloading = 0;
			}
			WeaponMoveWait = 0;
		}
	}

	public void Dyeing(){
		transform.position = Vector3.Lerp (transform.position, ReloadPos.position, Time.deltaTime*5f);
	}
}
