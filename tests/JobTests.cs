// One short test for each job of ../shared/jobs.md, played through example/'s scenes and loop.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Every Host calls Engine.Start, and the engine, input and screen state are static, so tests
/// sharing them must not run together. The assembly attribute above turns parallel runs off.
/// </summary>
public class JobTests {

	// Plays the steps and gives all that was shown and heard.
	internal static List<string> Play (Host host, params string[] steps) => steps.SelectMany (host.Step).ToList ();

	/// <summary>
	/// First throws when no object in the current scene has the name. Otherwise the component comes
	/// from the first object with that name.
	/// </summary>
	internal static T Find<T> (string name) where T : Component => Engine.Objects.First (o => o.name == name).GetComponent<T> ();

	[Fact]
	public void Logo_FadesInHoldsFadesOutAndHandsOver () {
		// A wait of 1.8 s is 108 frames of 1/60 s. Alpha is printed to one decimal, so 0.9 covers
		// values from 0.85 to 0.95.
		var host = new Host ("Intro");
		Assert.Contains ("Logo alpha 0.9", host.Step ("wait 1.8"));
		Assert.DoesNotContain ("+TitleScreen", Play (host, "wait 1.7"));
		Assert.Equal (new [] { "+TitleScreen", "-Logo" }, Play (host, "wait 1.2").Where (l => l.EndsWith ("Logo") || l.EndsWith ("Screen")));
		Assert.Contains ("-Logo", new Host ("Intro").Step ("click"));
	}

	[Fact]
	public void TitleScreen_FirstPressCompletesSecondStarts_UntouchedStartsAfterTwoSeconds () {
		// "stick" holds PrimaryAttack at 1 for 6 frames. The second half finds no load 6.3 s after
		// the click but one by 6.7 s.
		var host = new Host ("Intro");
		host.Step ("click");
		var completed = host.Step ("stick");
		Assert.Contains ("TitleScreen alpha 1.0", completed);
		Assert.DoesNotContain ("+LoadLevel", completed);
		Assert.Contains ("load Casino", Play (host, "click", "wait 0.1"));
		host = new Host ("Intro");
		host.Step ("click");
		Assert.DoesNotContain ("load Casino", Play (host, "wait 6.3"));
		Assert.Contains ("load Casino", Play (host, "wait 0.4"));
	}

	[Fact]
	public void ScreenKeptAwake_InEverySceneWithSceneStart () {
		foreach (var scene in new [] { "Intro", "IntroCutscene" }) {
			// The view line for the screen is printed only when it differs from the view taken
			// when the host was made. Without this reset, the first scene's NeverSleep would
			// already be in the second host's view, and nothing would be printed.
			Screen.sleepTimeout = 0;
			Assert.Contains ("screen never sleeps", new Host (scene).Step ("wait 0.1"));
		}
	}

	[Fact]
	public void CutsceneFades_RevealFlashAndFadeOut () {
		var host = new Host ("IntroCutscene");
		Assert.Equal (new [] { "+Dialogue1", "-FadeIn" }, Play (host, "wait 1.2").Where (l => l.Contains ("Dialogue1") || l.Contains ("FadeIn")));
		var flash = Play (host, "click", "wait 0.8");
		Assert.True (flash.IndexOf ("+Flash") < flash.IndexOf ("-Flash"));
		Assert.Contains ("+Dialogue2", flash);
		var fadeOut = Play (host, "wait 0.5", "click", "wait 0.7");
		Assert.Contains ("FadeOut alpha 1.0", fadeOut);
		Assert.Contains ("+LevelEnd", fadeOut);
		Assert.Contains ("load SightHQ", Play (host, "wait 0.7"));
	}

	[Fact]
	public void Dialogue_TypesItselfPressShowsWholeNextPressHandsOn () {
		var host = new Host ("IntroCutscene");
		// Single throws unless exactly one DialogText line appears. The pattern takes anything
		// from "Dia" up to "Dialogue on", so the exact count typed in 0.8 s is not pinned.
		var typed = host.Step ("wait 0.8").Single (l => l.StartsWith ("DialogText"));
		Assert.Matches ("^DialogText text \"Dial?o?g?u?e? ?o?n?\"$", typed);
		var whole = host.Step ("stick");
		Assert.Contains ("DialogText text \"Dialogue one.\"", whole);
		Assert.DoesNotContain ("-DialogBox", whole);
		Assert.Equal (new [] { "-DialogBox", "+CameraCut", "-Speaker1", "-Dialogue1" }, host.Step ("click"));
	}

	[Fact]
	public void CameraCut_JumpsToTheNewSpotAndHandsOnAtOnce () {
		var host = new Host ("IntroCutscene");
		Play (host, "wait 1.2", "click");
		// A wait of 0.02 s is Round(0.02 × 60) = Round(1.2) = 1 frame. Both the hand-over and the
		// camera's jump must therefore happen in that single frame.
		Assert.Equal (new [] { "-CameraCut", "+Flash", "Camera at (6.00, 1.60, -4.00)", "Camera faces -45" }, host.Step ("wait 0.02").Take (4));
	}

	[Fact]
	public void AmbientSound_PlaysEveryWait () {
		var host = new Host ("IntroCutscene");
		// 3.9 s is 234 frames. The next 0.2 s adds 12 more, crossing 4 s, and Single then demands
		// exactly one ambient sound in the following 240 frames.
		Assert.DoesNotContain ("sound Ambient", host.Step ("wait 3.9"));
		Assert.Contains ("sound Ambient", host.Step ("wait 0.2"));
		Assert.Single (host.Step ("wait 4"), "sound Ambient");
	}

	[Fact]
	public void SlowedAnimation_PlaysAtATwentiethOfItsSpeed () {
		Assert.Contains ("Character plays Animation at speed 0.05", new Host ("IntroCutscene").Step ("wait 0.1"));
	}

	[Fact]
	public void ScrollingTexture_GrowsByATenthOfScrollSpeed () {
		// 2 s is 120 frames, and the offset is printed to two decimals.
		Assert.Contains ("Background texture offset 0.10", new Host ("Intro").Step ("wait 2"));
	}

	[Fact]
	public void Walking_WalksThePathSwaysAndHoldsStillAtATask () {
		var host = new Host ("Casino");
		// The three steps run 60, 12 and 12 frames. Three GunHand lines mean the hand's printed
		// place changed in each of them.
		var walking = Play (host, "wait 1", "wait 0.2", "wait 0.2");
		Assert.Contains ("Player at (0.00, 0.00, 3.00)", walking);
		Assert.Equal (3, walking.Count (l => l.StartsWith ("GunHand at")));
		Assert.Contains ("Player faces -89", Play (host, "wait 3.6"));
		Assert.DoesNotContain (host.Step ("wait 0.3"), l => l.StartsWith ("Player at") || l.StartsWith ("GunHand at"));
	}

	[Fact]
	public void Shooting_FiresThenReloadsWhenEmpty () {
		var host = new Host ("Casino");
		host.Step ("wait 0.1");
		var shot = host.Step ("click");
		// Host.Frame prints a frame's sounds and clips before its show and hide lines, which is
		// why the gunshot comes first.
		Assert.Equal (new [] { "sound GunShot", "+GunFire", "+AmmoHUD5", "-AmmoHUD6" }, shot.Take (4));
		Assert.Contains (shot, l => l.StartsWith ("GunHand at") && l.EndsWith ("-0.28, 0.47)"));
		Assert.Contains ("-GunFire", host.Step ("wait 0.2"));
		// With the first click, this makes six shots, which ShotBullets must count.
		Play (host, "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2");
		Assert.Equal (6, Find<PlayerScript> ("Player").ShotBullets);
		// The seventh click must give only the reload sound and no gunshot.
		Assert.Equal (new [] { "sound Reload" }, host.Step ("click").Where (l => l.StartsWith ("sound")));
		Assert.Equal (new [] { "-AmmoHUD0", "+AmmoHUD6" }, host.Step ("wait 1.5").Where (l => l.Contains ("Ammo")));
	}

	[Fact]
	public void Enemy_PassedWhenLeftAlone_ShotItAimsShootsAndDies () {
		var host = new Host ("Casino");
		Play (host, "wait 5.5");
		Assert.Contains (host.Step ("wait 0.5"), l => l.StartsWith ("Player at"));
		host = new Host ("Casino");
		Play (host, "wait 4");
		var alerted = host.Step ("click");
		Assert.Contains ("-QuestionMark", alerted);
		Assert.Contains ("+ExclamationMark", alerted);
		Assert.Contains ("EnemyModel plays Hit at speed 0.3", alerted);
		Assert.DoesNotContain ("sound EnemyShot", Play (host, "wait 1.2", "click", "wait 1"));
		var shooting = Play (host, "wait 1.5");
		Assert.Contains ("sound EnemyShot", shooting);
		Assert.Contains ("-HPHUD4", shooting);
		Assert.Contains ("EnemyModel plays Dead at speed 0.1", host.Step ("click"));
		Assert.Contains (Play (host, "wait 2.5"), l => l.StartsWith ("Player at"));
	}

	[Fact]
	public void HealthKit_SpinsIsCollectedWhenLeftAlone_ExplodesWhenShot () {
		var host = new Host ("Casino");
		Assert.Contains (host.Step ("wait 0.1"), l => l.StartsWith ("HealthkitModel faces"));
		// HP is changed between steps, so the HUD reacts in the frames that follow.
		Find<PlayerScript> ("Player").HP = 2;
		var collected = Play (host, "wait 9.9");
		Assert.Contains ("+HealthGain", collected);
		Assert.Equal (new [] { "-HPHUD4" }, collected.Where (l => l.Contains ("HPHUD")));
		host = new Host ("Casino");
		var shot = Play (host, "wait 8.3", "click", "wait 2.5");
		Assert.Contains ("+Explosion", shot);
		Assert.DoesNotContain ("+HealthGain", shot);
		// A destroyed object leaves Engine.Objects at the end of its frame, so by now the kit must
		// be gone from the scene.
		Assert.DoesNotContain ("Healthkit", Engine.Objects.Select (o => o.name));
	}

	[Fact]
	public void Door_ShotOpensToThePathBehind_NotShotWalksOn () {
		var host = new Host ("Casino");
		Assert.Contains ("Door faces 90", Play (host, "wait 12.5", "click", "wait 4"));
		// BehindDoor stands at x 10, so the player is heading there after the door opens.
		Assert.Contains (host.Step ("wait 1"), l => l.StartsWith ("Player at (9.9"));
		Assert.Contains ("Player at (0.05, 0.00, 30.00)", Play (host, "wait 7"));
		host = new Host ("Casino");
		Assert.Contains ("Player at (0.00, 0.00, 30.00)", Play (host, "wait 17.5"));
	}

	[Fact]
	public void Death_GunDropsRedScreenFadesInAndTheLevelReloads () {
		var host = new Host ("SightHQ");
		var dying = Play (host, "wait 4", "click", "wait 8.5");
		Assert.Contains ("-HPHUD1", dying);
		Assert.Contains ("+RedScreen", dying);
		// These are exactly ReloadPos's local values from the level layout.
		Assert.Contains ("GunHand at (0.00, -0.80, 0.40)", Play (host, "wait 1"));
		Assert.Equal (new [] { "load SightHQ" }, Play (host, "click", "wait 1").Where (l => l.StartsWith ("sound") || l.StartsWith ("load")));
	}

	[Fact]
	public void LevelEnd_AwardsOneASecondThenTheNextSceneLoads () {
		var host = new Host ("Casino");
		var end = Play (host, "wait 25");
		// The lines from +GoalHud up to the first load are kept, and then that load line is
		// appended. This pins the award order and makes the load follow LevelEnd directly.
		Assert.Equal (new [] { "+GoalHud", "sound GunShot", "+Award1", "sound GunShot", "+Award2", "sound GunShot", "+Award3", "+LevelEnd", "load IntroCutscene" },
			end.SkipWhile (l => l != "+GoalHud").TakeWhile (l => !l.StartsWith ("load")).Append (end.First (l => l.StartsWith ("load"))));
		foreach (var (level, next) in new [] { ("SightHQ", "Submarine"), ("Submarine", "Final"), ("Final", "Credits") })
			Assert.Contains ("load " + next, Play (new Host (level), "wait 25"));
	}

	[Fact]
	public void Credits_RollClimbsAndLoadsIntroPast800 () {
		var host = new Host ("Credits");
		// The expected y implies 25 units a second: 800 / 25 = 32 s, which falls between the
		// checks at 31.9 s and 32.1 s.
		Assert.Contains ("CreditsRoll at (0.00, 250.00, 0.00)", host.Step ("wait 10"));
		Assert.DoesNotContain ("load Intro", host.Step ("wait 21.9"));
		Assert.Contains ("load Intro", host.Step ("wait 0.2"));
	}
}
