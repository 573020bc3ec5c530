// The rules the jobs rest on, where a fault would hide.
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// Drives a Host through scripted steps, such as clicks and waits, and checks the lines each step
/// reports: objects shown or hidden, sounds played and scenes loaded. Find reaches scene objects so
/// a test can set a value, such as HP, shot count or level, before the next step runs. Each case
/// starts from a fresh Host, except where one scene must carry on.
/// </summary>
public class RuleTests {

	[Theory]
	[InlineData ("click")]
	[InlineData ("stick")]
	[InlineData ("start")]
	public void EachInput_SkipsTheLogoFiresAndAdvancesADialogue (string press) {
		// One press must do all three jobs, with the dialogue case first waiting 1.2 so the box is
		// open.
		Assert.Contains ("-Logo", new Host ("Intro").Step (press));
		Assert.Contains ("sound GunShot", new Host ("Casino").Step (press));
		var host = new Host ("IntroCutscene");
		host.Step ("wait 1.2");
		Assert.Contains ("-DialogBox", host.Step (press));
	}

	[Fact]
	public void NoShot_WhileTheGunShootsOrReloads_AtHPZero_OrAfterVictory () {
		var host = new Host ("Casino");
		host.Step ("click");
		// A click only 0.05 after the first shot comes too soon to fire.
		Assert.DoesNotContain ("sound GunShot", Play (host, "wait 0.05", "click"));
		Play (host, "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2", "click");
		Assert.DoesNotContain ("sound Reload", Play (host, "wait 0.5", "click"));
		Assert.Contains ("+AmmoHUD6", Play (host, "wait 2"));
		// HP is set in the running scene, so the next click meets HP zero with no new Host.
		Find<PlayerScript> ("Player").HP = 0;
		Assert.DoesNotContain ("+GunFire", host.Step ("click"));
		host = new Host ("Casino");
		// Waiting 18 brings the goal HUD, and shots must stop after it.
		Assert.Contains ("+GoalHud", host.Step ("wait 18"));
		Assert.DoesNotContain ("+GunFire", host.Step ("click"));
	}

	[Fact]
	public void Awards_ThresholdsUseIntegerDivision () {
		// Seven and six shots both miss Award3 while five earns it, and all three keep Award2,
		// which eight shots lose.
		foreach (var (shots, award3) in new [] { (7, false), (6, false), (5, true) }) {
			var host = new Host ("Casino");
			Find<PlayerScript> ("Player").ShotBullets = shots;
			var end = Play (host, "wait 25");
			Assert.Contains ("+Award2", end);
			Assert.Equal (award3, end.Contains ("+Award3"));
		}
		var eight = new Host ("Casino");
		Find<PlayerScript> ("Player").ShotBullets = 8;
		Assert.DoesNotContain ("+Award2", Play (eight, "wait 25"));
	}

	[Fact]
	public void Enemy_OneGruntPerHit_DeadIsNotHurtAgainAndAttacksNoMore () {
		// Four fights of three hits, so that a second grunt on either draw would show.
		Host host = null;
		var grunts = 0;
		for (var fight = 0; fight < 4; fight++) {
			host = new Host ("Casino");
			grunts += Play (host, "wait 4", "click", "wait 0.2", "click", "wait 0.2", "click", "wait 0.2").Count (l => l.StartsWith ("sound Grunt"));
		}
		Assert.Equal (12, grunts);
		// The last fight goes on past its third hit, and the enemy must give no grunt, animation
		// or shot.
		var after = Play (host, "click", "wait 0.2", "click", "wait 2");
		Assert.DoesNotContain (after, l => l.StartsWith ("sound Grunt") || l.StartsWith ("EnemyModel plays") || l == "sound EnemyShot");
	}

	[Fact]
	public void LevelOutFade_WithALevelOutside0To3_LoadsNothing () {
		var host = new Host ("Casino");
		// Four lies just past the range 0 to 3.
		Find<LevelOutFadeScript> ("LevelEnd").Level = 4;
		var end = Play (host, "wait 25");
		Assert.Contains ("+LevelEnd", end);
		Assert.DoesNotContain (end, l => l.StartsWith ("load"));
	}
}
