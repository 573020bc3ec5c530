// The host's part: builds each scene that the scripts load by name, as its scene file would.
// Art is blank: an image is only its colour, a model only its transform, a clip only its name and length.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build step of the scene loader: Engine.Load empties Engine.Objects before it calls Build,
/// and every new GameObject adds itself to that list. Build therefore only adds objects, and a
/// scene's objects are exactly those made during one call.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Application.LoadLevel(int) looks up its index in this array, and Application.loadedLevel
	/// finds the scene's place in it with IndexOf. Reordering the names changes what every numbered
	/// load and loadedLevel resolve to.
	/// </summary>
	public static readonly string[] BuildOrder = { "Intro", "Casino", "IntroCutscene", "SightHQ", "Submarine", "Final", "Credits" };

	/// <summary>
	/// Any name not listed throws, including one loaded through Application.LoadLevel. The four
	/// levels share one layout and differ only in the script put on their hidden LevelEnd object.
	/// </summary>
	public static void Build (string name) {
		switch (name) {
		case "Intro": Intro (); break;
		// The number given to LevelOutFade becomes the script's Level. The tests expect Casino to
		// be followed by IntroCutscene, SightHQ by Submarine, Submarine by Final and Final by
		// Credits.
		case "Casino": Level (end => LevelOutFade (end, 0)); break;
		case "IntroCutscene": IntroCutscene (); break;
		case "SightHQ": Level (end => LevelOutFade (end, 2)); break;
		case "Submarine": Level (end => LevelOutFade (end, 3)); break;
		case "Final": Level (end => end.AddComponent<LoadLevelScript> ().LevelLoad = 2); break;
		case "Credits": Credits (); break;
		default: throw new System.ArgumentException ("There is no scene " + name);
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, because
	/// the stub's Transform keeps local values when the parent changes. An object made inactive is
	/// skipped by Engine.Frame, so its scripts get no Start or Update until something shows it.
	/// </summary>
	static GameObject Make (string name, float x = 0f, float y = 0f, float z = 0f, bool active = true, GameObject parent = null) {
		var made = new GameObject (name);
		made.transform.parent = parent?.transform;
		made.transform.localPosition = new Vector3 (x, y, z);
		made.SetActive (active);
		return made;
	}

	// Every image of these scenes starts clear.
	static Image Picture (GameObject shown) {
		// The image goes on the same object as the script that uses it, so hiding that object also
		// drops its alpha line from the host's view.
		var image = shown.AddComponent<Image> ();
		image.color = new Color (1f, 1f, 1f, 0f);
		return image;
	}

	/// <summary>
	/// Each sound gets its own root object. The host prints a played sound as "sound" followed by
	/// that object's name, so the name here is what the output shows.
	/// </summary>
	static AudioSource Sound (string name) => Make (name).AddComponent<AudioSource> ();

	/// <summary>
	/// At load only SceneStart, Background and Logo are shown. TitleScreen is reached only through
	/// the logo's Next, and LoadLevel only through the title's LoadLevel field.
	/// </summary>
	static void Intro () {
		Make ("SceneStart").AddComponent<SceneStartScript> ();
		var background = Make ("Background");
		// The Renderer gives the scrolling script a material, and the host prints the x of its
		// "_MainTex" offset.
		background.AddComponent<Renderer> ();
		background.AddComponent<TextureScrollScript> ();
		var loadLevel = Make ("LoadLevel", active: false);
		loadLevel.AddComponent<LoadLevelScript> ().LevelLoad = 1;
		var title = Make ("TitleScreen", active: false).AddComponent<TitleScreenScript> ();
		title.Image = Picture (title.gameObject);
		title.LoadLevel = loadLevel;
		var logo = Make ("Logo").AddComponent<TitleFadeScript> ();
		logo.Image = Picture (logo.gameObject);
		logo.Next = title.gameObject;
	}

	/// <summary>
	/// The fade's image sits on the end object itself, so it stays out of the view until that
	/// object is shown.
	/// </summary>
	static void LevelOutFade (GameObject end, int level) {
		var fade = end.AddComponent<LevelOutFadeScript> ();
		fade.Image = Picture (end);
		fade.Level = level;
	}

	/// <summary>
	/// Every point lies at y 0. The path arrays hold Transforms, so the point's transform is
	/// returned rather than its script.
	/// </summary>
	static Transform Point (string name, float x, float z, int type, GameObject target = null) {
		var point = Make (name, x, 0f, z).AddComponent<WaypointScript> ();
		point.WaypointType = type;
		point.myObject = target;
		return point.transform;
	}

	// One layout for every level: the path passes an enemy, a health kit and a door.
	static void Level (System.Action<GameObject> levelEnd) {
		var player = Make ("Player");
		player.AddComponent<CharacterController> ();
		var p = player.AddComponent<PlayerScript> ();
		p.Mode = 1;
		p.BulletGoal = 5;

		// GunHand starts at WeaponPos1's local place. WeaponPos0 and WeaponPos2 differ from it
		// only by 0.05 in x, and all of these are children of the player, so they move with it.
		var hand = Make ("GunHand", 0f, -0.3f, 0.5f, parent: player).AddComponent<WeaponHandScript> ();
		hand.GunMode = 1;
		hand.Speed = 10f;
		hand.Player = player;
		hand.WeaponPos0 = Make ("WeaponPos0", -0.05f, -0.3f, 0.5f, parent: player).transform;
		hand.WeaponPos1 = Make ("WeaponPos1", 0f, -0.3f, 0.5f, parent: player).transform;
		hand.WeaponPos2 = Make ("WeaponPos2", 0.05f, -0.3f, 0.5f, parent: player).transform;
		hand.ShootPos = Make ("ShootPos", 0f, -0.25f, 0.4f, parent: player).transform;
		hand.ReloadPos = Make ("ReloadPos", 0f, -0.8f, 0.4f, parent: player).transform;
		p.GunHand = hand.transform;
		// The player's muzzle flash uses the same script as the enemy's exclamation mark, with
		// GoalTime 0.1. The shooting test expects it hidden again within 0.2 s.
		var gunFire = Make ("GunFire", 0f, 0.1f, 0.3f, false, hand.gameObject);
		gunFire.AddComponent<ExclamationMarkScript> ().GoalTime = 0.1f;
		p.GunFire = gunFire;
		p.GunShotSound = Sound ("GunShot");
		p.ReloadSound = Sound ("Reload");

		p.HPHUD1 = Make ("HPHUD1");
		p.HPHUD2 = Make ("HPHUD2");
		p.HPHUD3 = Make ("HPHUD3");
		p.HPHUD4 = Make ("HPHUD4");
		// Only AmmoHUD6 starts shown. The tests see a shot swap AmmoHUD6 for AmmoHUD5, and a
		// reload swap AmmoHUD0 back to AmmoHUD6.
		p.AmmoHUD0 = Make ("AmmoHUD0", active: false);
		p.AmmoHUD1 = Make ("AmmoHUD1", active: false);
		p.AmmoHUD2 = Make ("AmmoHUD2", active: false);
		p.AmmoHUD3 = Make ("AmmoHUD3", active: false);
		p.AmmoHUD4 = Make ("AmmoHUD4", active: false);
		p.AmmoHUD5 = Make ("AmmoHUD5", active: false);
		p.AmmoHUD6 = Make ("AmmoHUD6");
		p.GoalHud = Make ("GoalHud", active: false);
		p.Award1 = Make ("Award1", active: false);
		p.Award2 = Make ("Award2", active: false);
		p.Award3 = Make ("Award3", active: false);
		var redScreen = Make ("RedScreen").AddComponent<RedscreenScript> ();
		redScreen.Image = Picture (redScreen.gameObject);
		p.RedScreen = redScreen.gameObject;

		// The enemy stands at x -5, beside EnemyPoint at (0, 0, 10). Its bundled model is its own
		// transform.
		var enemy = Make ("Enemy", -5f, 0f, 10f).AddComponent<EnemyScript> ();
		enemy.EnemyBundledModel = enemy.transform;
		enemy.EnemyModel = Make ("EnemyModel", parent: enemy.gameObject);
		var clips = enemy.EnemyModel.AddComponent<Animation> ();
		// A clip is only a length in seconds; the stub stops it once its time, advanced at its
		// speed, reaches that length. The host reports a clip's speed as it stands at the end of
		// the frame in which Play was called.
		clips.AddClip ("Idle", 1f);
		clips.AddClip ("Shoot", 0.3f);
		clips.AddClip ("Dead", 0.5f);
		clips.AddClip ("Confused", 1f);
		clips.AddClip ("Hit", 0.3f);
		enemy.ConfusedSpot = Make ("ConfusedSpot", -8f, 0f, 14f).transform;
		enemy.AimSpot = player.transform;
		// Both marks are hidden children 2.2 above the enemy, so they follow it.
		enemy.QuestionMark = Make ("QuestionMark", 0f, 2.2f, 0f, false, enemy.gameObject);
		enemy.ExclamationMark = Make ("ExclamationMark", 0f, 2.2f, 0f, false, enemy.gameObject);
		enemy.ExclamationMark.AddComponent<ExclamationMarkScript> ();
		enemy.GunFire = Make ("EnemyGunFire", 0f, 1.5f, 0.5f, false, enemy.gameObject);
		enemy.GunFire.AddComponent<ExclamationMarkScript> ().GoalTime = 0.1f;
		enemy.GunShotSound = Sound ("EnemyShot");
		enemy.Grunt1 = Sound ("Grunt1");
		enemy.Grunt2 = Sound ("Grunt2");

		var kit = Make ("Healthkit", 3f, 0f, 15f).AddComponent<HealthkitScript> ();
		kit.myModel = Make ("HealthkitModel", parent: kit.gameObject);
		// When the kit is destroyed, the engine also drops these children from Engine.Objects,
		// since it removes every object under a destroyed one.
		kit.Explosion = Make ("Explosion", active: false, parent: kit.gameObject);
		kit.HealthGain = Make ("HealthGain", active: false, parent: kit.gameObject);

		var door = Make ("Door", 5f, 0f, 20f).AddComponent<DoorScript> ();
		door.DoorAngle = door.transform;
		// The open angle is a separate object at the door's place, turned 90° about y. The host
		// prints its forward (1, 0, 0) as atan2(1, 0) = 90, the "Door faces 90" the door test
		// expects.
		door.FinishedDoorAngle = Make ("DoorOpenAngle", 5f, 0f, 20f).transform;
		door.FinishedDoorAngle.rotation = Quaternion.Euler (0f, 90f, 0f);
		door.NewWay = 2;
		door.NewCurrentWaypointNumber = 0;

		// The main path runs along x 0 at z 5, 10, 15, 20 and 30. Types 2, 3 and 4 are paired with
		// the enemy, the kit and the door, which stand beside their points.
		p.Waypoint = new [] {
			Point ("Waypoint1", 0f, 5f, 1),
			Point ("EnemyPoint", 0f, 10f, 2, enemy.gameObject),
			Point ("HealthkitPoint", 0f, 15f, 3, kit.gameObject),
			Point ("DoorPoint", 0f, 20f, 4, door.gameObject),
			Point ("Waypoint2", 0f, 30f, 1)
		};
		// Behind the door; the last point leads back onto the main path after the door point.
		var back = Point ("BackPoint", 10f, 30f, 5).GetComponent<WaypointScript> ();
		back.NewWay = 1;
		// Counting from 0, index 3 of the player's Waypoint array is DoorPoint.
		back.NewCurrentPoint = 3;
		p.AlternateWaypoint1 = new [] { Point ("BehindDoor", 10f, 20f, 1), back.transform };
		// This path is an empty array rather than null.
		p.AlternateWaypoint2 = new Transform[0];

		// LevelEnd starts hidden. The callback from Build puts the scene's own ending on it before
		// the player is given it.
		var end = Make ("LevelEnd", active: false);
		levelEnd (end);
		p.LevelEndFade = end;
	}

	/// <summary>
	/// The modes used in this file are 1 for FadeOut, 2 for FadeIn and 3 for Flash. Each fader
	/// starts hidden with a clear image.
	/// </summary>
	static GameObject Fader (string name, int mode, GameObject next) {
		var fader = Make (name, active: false).AddComponent<CutsceneFader> ();
		fader.Mode = mode;
		fader.Image = Picture (fader.gameObject);
		fader.Next = next;
		return fader.gameObject;
	}

	/// <summary>
	/// Both dialogues share one DialogBox and one DialogText. BereitsEingegebenerText starts empty,
	/// and the dialogue test sees DialogText fill in over time.
	/// </summary>
	static GameObject Dialogue (string name, string line, GameObject box, Text text, GameObject extra, GameObject next) {
		var dialogue = Make (name, active: false).AddComponent<DialougeScript> ();
		dialogue.EinzugebenderText = line;
		dialogue.BereitsEingegebenerText = "";
		dialogue.DialogObject = box;
		dialogue.DialogText = text;
		dialogue.ExtraObject = extra;
		dialogue.Next = next;
		return dialogue.gameObject;
	}

	// The chain runs: FadeIn, Dialogue1, CameraCut, Flash, Dialogue2, FadeOut, LevelEnd.
	static void IntroCutscene () {
		Make ("SceneStart").AddComponent<SceneStartScript> ();
		var camera = Make ("Camera", 0f, 1.6f, -10f);
		// The camera-cut test expects the camera to take exactly this spot's place (6, 1.6, -4)
		// and its -45° heading in one frame.
		var spot = Make ("CameraSpot2", 6f, 1.6f, -4f);
		spot.transform.rotation = Quaternion.Euler (0f, -45f, 0f);
		var character = Make ("Character");
		var animation = character.AddComponent<Animation> ();
		// With playAutomatically set, the stub plays the first clip added at the end of the
		// object's first frame.
		animation.AddClip ("Animation", 2f);
		animation.playAutomatically = true;
		character.AddComponent<AnimationSlowDownScript> ();
		var ambient = Make ("Ambient").AddComponent<SoundDelayScript> ();
		ambient.mySound = ambient.gameObject.AddComponent<AudioSource> ();
		// The ambient test expects this sound first between 3.9 s and 4.1 s, then once in each
		// later 4 s.
		ambient.Wait = 4f;

		// The chain is built from its end back to its start, because each link needs the next
		// one's object. Only FadeIn is shown at the end, so it alone runs first.
		var box = Make ("DialogBox", active: false);
		var text = Make ("DialogText", parent: box).AddComponent<Text> ();
		var end = Make ("LevelEnd", active: false);
		// The fade-out test expects this ending to load SightHQ.
		LevelOutFade (end, 1);
		var second = Dialogue ("Dialogue2", "Dialogue two.", box, text, Make ("Speaker2", active: false), Fader ("FadeOut", 1, end));
		var cut = Make ("CameraCut", active: false).AddComponent<TurnCameraScript> ();
		cut.CamObject = camera.transform;
		cut.NewPos = spot.transform;
		cut.Next = Fader ("Flash", 3, second);
		var first = Dialogue ("Dialogue1", "Dialogue one.", box, text, Make ("Speaker1", active: false), cut.gameObject);
		Fader ("FadeIn", 2, first).SetActive (true);
	}

	static void Credits () {
		var roll = Make ("CreditsRoll");
		// The roll moves its own transform. The credits test expects y 250 after 10 s.
		roll.AddComponent<CreditsScript> ().Creditsroll = roll.transform;
	}
}
