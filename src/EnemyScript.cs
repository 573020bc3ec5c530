/*
 * Drives one enemy that turns to face a spot, reacts to hits and fires. Update picks a facing
 * target from Mode: ConfusedSpot while checking position, AimSpot while aiming, and none
 * otherwise. Hurt and Attack are public and are not called within the class. Hurt wakes a confused
 * enemy into aiming through InteractionStart, and the dead Mode 2 leaves the enemy still.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public int HP = 3;
	public int Mode = 3;
	//0 = Waiting Idle
	//1 = Aim
	//2 = Dead
	//3 = CheckingPosition

	public Transform EnemyBundledModel;
	public GameObject EnemyModel;
	public Animation _animation;

	public Transform ConfusedSpot;
	public Transform AimSpot;

	public GameObject ExclamationMark;
	public GameObject QuestionMark;

	public GameObject GunFire;

	public AudioSource GunShotSound;
	public AudioSource Grunt1;
	public AudioSource Grunt2;

	// Use this for initialization
	void Start () {
		_animation = EnemyModel.GetComponent<Animation> ();
		_animation ["Idle"].speed = 0.1f;
		_animation ["Shoot"].speed = 0.3f;
		_animation ["Dead"].speed = 0.1f;
		_animation ["Confused"].speed = 0.1f;
		_animation ["Hit"].speed = 0.3f;

		if (Mode == 0) {
			_animation.Play("Idle");
		} else if (Mode == 3) {
			_animation.Play("Confused");
			QuestionMark.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Mode == 1) {
			IsAiming ();
		} else if (Mode == 3) {
			IsConfused();
		}
	}

	public void IsConfused(){
		Quaternion q = Quaternion.LookRotation (ConfusedSpot.position - EnemyBundledModel.position); 
		// A Slerp factor of deltaTime*20 turns through about a third of the remaining angle per
		// frame at 60 frames per second.
		EnemyBundledModel.rotation = Quaternion.Slerp (EnemyBundledModel.rotation, q, Time.deltaTime * 20f);
	}

	public void IsAiming(){
		Quaternion q = Quaternion.LookRotation (AimSpot.position - EnemyBundledModel.position); 
		EnemyBundledModel.rotation = Quaternion.Slerp (EnemyBundledModel.rotation, q, Time.deltaTime * 20f);
	}

	public void Hurt (){
		if (Mode == 3) {
			Mode = 0;
			InteractionStart();
		}

		_animation.Stop ("Hit");
		_animation.Play ("Hit");
		// Integer Random.Range excludes its upper bound, so r is 1 or 2 and picks one of the two
		// grunts.
		int r = Random.Range (1, 3);

		if (r == 1) {
			Grunt1.Play ();
		} if (r == 2) {
			Grunt2.Play ();
		}

		HP = HP-1;
	
		// With the default HP of 3, the third hit plays Dead and sets Mode 2, which Update
		// ignores.
		if (HP < 1) {
			_animation.Play ("Dead");
			Mode = 2;
		}
	}

	public void Attack (){
		if (HP > 0) {
			_animation.Play ("Shoot");
			GunShotSound.Play ();
			GunFire.SetActive (true);
			// Resetting Wait restarts the muzzle flash's countdown even if the flash is still
			// showing.
			GunFire.gameObject.GetComponent<ExclamationMarkScript> ().Wait = 0;
		}
	}

	public void InteractionStart(){
		if (Mode != 1) {
			QuestionMark.SetActive (false);
			ExclamationMark.SetActive(true);
			Mode = 1;
		}
	}
}
