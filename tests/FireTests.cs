// The fire game through the example's scenes: each job as a player plays it, then the rules
// the jobs rest on.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the fire game with Play.Start, whose extra arguments seed the saved progress.
/// It then drives the game with Play.Do scripts of lines such as click, tap, hold, axis, wait, key,
/// send, screen, where and prefs, and asserts on the returned text or on the live objects.
/// </summary>
public class FireTests
{
	// Menu to level 1 (help off in the saved progress).
	const string Menu = "click PLAY\nclick 1\nclick START\nwait 3.1\n";
	// The power button, then the rotor's spin-up.
	const string Power = "tap 1096 612\nwait 6\n";
	// Climb, fly ahead and hover over the landing area, the water on the fire.
	const string Fly = "hold 113 606 0.3\nwait 2\naxis 0 1\nwait 1.5\naxis 0 0\nwait 4\n";
	// A slow descent to the ground.
	const string Down = "hold 315 612 1.5\nwait 5\n";
	// From the landing area back to the hospital pad, and down.
	const string Back = Power + "hold 113 606 0.3\nwait 2\naxis 0 -1\nwait 1.5\naxis 0 0\nwait 5\n" + Down;

	static GameObject Get(string name) { return Engine.FindAny(name); }
	/// <summary>
	/// It looks up the object named Plane again on every read, so it follows each scene load.
	/// </summary>
	static LevelTimer Timer { get { return Get("Plane").GetComponent<LevelTimer>(); } }

	[Fact]
	public void MenuStoresTheLevelAndStarts()
	{
		// The seed unlocks level 3, so button 3 can be picked once PLAY opens the level list.
		Play.Start("fire", "RateUs=TRUE", "UnlockedLevel3=TRUE");
		// DO NOT SHOW AGAIN answers the rate prompt, and 2 and ON are clicked before PLAY. The
		// prefs dump at the end shows what the menu saved.
		string s = Play.Do("screen\nclick DO NOT SHOW AGAIN\nclick 2\nclick ON\nclick PLAY\nscreen\nclick 3\nclick START\nscreen\nprefs");
		Assert.Contains("label \"RATE US\"", s);
		Assert.Contains("button \"3\"", s);
		Assert.Contains("label \"n\" (736,216", s);
		Assert.Contains("scene HeliLoading", s);
		Assert.Contains("log: Ads: banner destroyed", s);
		// The saved keys record each choice: the level as Level_3, the rate prompt declined for
		// good, help off and sound off.
		foreach (string p in new[] { "CurrentLevel = Level_3", "NeverShowRate = 1", "NoHelp = 1", "Sound = FALSE" })
			Assert.Contains(p, s);
		// Clicking the button labelled ON mutes the game, so the listener volume falls to 0 along
		// with Sound = FALSE.
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void LoadingShowsForThreeSeconds()
	{
		Play.Start("fire");
		// Loading takes three seconds: 2.9 s after START the loading scene is still up, and 0.2 s
		// later, at 3.1 s, the level is.
		Assert.StartsWith("scene HeliLoading", Play.Do("click PLAY\nclick 1\nclick START\nwait 2.9\nscreen"));
		Assert.StartsWith("scene HeliLevel", Play.Do("wait 0.2\nscreen"));
	}

	[Fact]
	public void LevelPlacesTheFireAndTimesItUnderTheHelp()
	{
		Play.Start("fire", "UnlockedLevel3=TRUE");
		// Level 3 runs with help on. Four seconds in, the help covers the level, the power button
		// is not drawn yet, and the fire stands 12 ahead of its landing area in z (48 against 36).
		string s = Play.Do("click PLAY\nclick 3\nclick START\nwait 4\nscreen\nwhere Fire\nwhere LandingPoint1\nwhere HelpCanvas");
		Assert.DoesNotContain("label \"110\"", s);
		Assert.Contains("log: Analytics: screen Level", s);
		Assert.Contains("button \"Close\"", s);
		Assert.DoesNotContain("power", s);
		Assert.Contains("Fire at (-20.0, 2.0, 48.0)", s);
		Assert.Contains("LandingPoint1 at (-20.0, 0.0, 36.0)", s);
		Assert.Contains("HelpCanvas at (0.0, 0.0, 0.0) active", s);
		// No 110 is on screen while the help is up, yet a second after Do Not Show Again the label
		// reads 108, so the count waits for the help to go.
		s = Play.Do("click Do Not Show Again\nwait 1\nscreen\nprefs\nwhere HelpCanvas");
		Assert.Contains("label \"108\"", s);
		Assert.Contains("texture \"power,,@\"", s);
		Assert.Contains("NoHelp = 1", s);
		Assert.Contains("HelpCanvas at (0.0, 0.0, 0.0) inactive", s);
	}

	// Help: Close starts the level timer, as Do Not Show Again does.
	[Fact]
	public void HelpCloseStartsTheLevelTimer()
	{
		Play.Start("fire");
		Assert.Contains("label \"87\"", Play.Do("click PLAY\nclick 1\nclick START\nwait 3.1\nclick Close\nwait 2\nscreen"));
	}

	[Fact]
	public void WaterPutsTheFireOut()
	{
		// NoHelp is seeded to 1, so the level opens straight into play; Menu then Power leave the
		// rotor spinning on the pad.
		Play.Start("fire", "NoHelp=#1");
		string s = Play.Do(Menu + Power + "screen");
		// With the power on, the fire bar is full at 304 pixels wide and the first objective
		// shows.
		Assert.Contains("texture \"Rectangle 1 copy 18\" (480,48 304x16)", s);
		Assert.Contains("text \"Extinguish the Fire\"", s);
		s = Play.Do(Fly + "screen");
		// After Fly the water has been on the fire for a few seconds: health is down but far from
		// 0, and the bar is no longer full width.
		Assert.InRange(FireScript.fireHealth, 6000, 9900);
		Assert.DoesNotContain("(480,48 304x16)", s);
		// Twenty more seconds of water empties the bar to 0 width, plays the extinguish sound,
		// stops the outer flames and moves the objective on to landing.
		s = Play.Do("wait 20\nscreen");
		Assert.Contains("texture \"Rectangle 1 copy 18\" (480,48 0x16)", s);
		Assert.Contains("text \"Carefully Land with slow speed in the Landing Area\"", s);
		Assert.Contains("log: sound one-shot FireExtinguished", s);
		Assert.False(Get("OuterCore").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void LandingsEndTheMission()
	{
		Play.Start("fire", "NoHelp=#1");
		// This is the full run to the first landing: Fly, 20 s more water to put the fire out,
		// then Down onto the landing area.
		string s = Play.Do(Menu + Power + Fly + "wait 20\n" + Down + "screen\nwhere HeliForAnimation\nwhere Gunship");
		Assert.Contains("texture \"Black\"", s);
		// On landing, the flying Gunship is swapped for HeliForAnimation at the same spot, under a
		// black overlay.
		Assert.Contains("HeliForAnimation at (0.0, 1.0, 30.0) active", s);
		Assert.Contains("Gunship at (0.0, 1.0, 30.0) inactive", s);
		// This is the timer value at the first landing; it is compared at the end to show the
		// count stopped there.
		float left = Timer.timer;
		// Twelve seconds later the Gunship is back and the objective points to the hospital.
		s = Play.Do("wait 12\nscreen\nwhere Gunship");
		Assert.Contains("text \"Get Back To the Hospital and Land with slow speed\"", s);
		Assert.Contains("Gunship at (0.0, 1.0, 30.0) active", s);
		// The black fades out before MISSION COMPLETE shows.
		Assert.Matches("texture \"Black\" .* alpha 0\\.[1-9]", Play.Do(Back + "wait 1\nscreen"));
		s = Play.Do("wait 3\nscreen\nprefs");
		Assert.Contains("label \"MISSION COMPLETE\"", s);
		Assert.DoesNotContain("\"Black\"", s);
		Assert.Contains("UnlockedLevel2 = TRUE", s);
		Assert.Equal(left, Timer.timer);
		// MENU, CLOSE, then PLAY lead back to the level list, where button 2 is now offered.
		Assert.Contains("button \"2\"", Play.Do("click MENU\nclick CLOSE\nclick PLAY\nscreen"));
	}

	[Fact]
	public void HardHitsSmokeThenExplode()
	{
		Play.Start("fire", "NoHelp=#1");
		// The climb lasts 3 s, then the descent is held for 2.5 s, which makes a landing hard
		// enough to damage.
		const string Crash = "hold 113 606 0.3\nwait 3\nhold 315 612 2.5\nwait 1\n";
		string s = Play.Do(Menu + Power + Crash + "screen");
		Assert.Contains("log: sound one-shot CarCrash", s);
		// One crash leaves the health bar 135 pixels wide and turns the smoke on.
		Assert.Contains("texture \"bar\" (384,18 135x18)", s);
		Assert.True(Get("Smoke").GetComponent<ParticleEmitter>().emit);
		// A second identical crash ends the game: the Gunship is removed and an Explosion clone
		// plays with its light between 0 and 7.
		s = Play.Do(Crash + "screen\nwhere Gunship");
		Assert.Contains("label \"GAME OVER\"", s);
		Assert.Contains("log: sound at-point explosion", s);
		Assert.Contains("no object \"Gunship\"", s);
		GameObject fx = Get("Explosion(Clone)");
		Assert.True(fx.activeInHierarchy);
		Assert.InRange(fx.transform.GetChild(0).GetComponent<Light>().intensity, 0, 7);
	}

	[Fact]
	public void SceneryMoves()
	{
		// sound=#0 keeps the music off at the start; the SetInt further down turns it on before R.
		Play.Start("fire", "NoHelp=#1", "UnlockedLevel3=TRUE", "sound=#0");
		string s = Play.Do("click PLAY\nclick 3\nclick START\nwait 4\nwhere Arrow");
		Assert.DoesNotContain("play music", s);
		Assert.Contains("Arrow at (0.0, 5.0, -3.0)", s);
		Transform arrow = Get("Arrow").transform;
		// The arrow points at the fire within 2 degrees.
		Assert.InRange(Vector3.Angle(arrow.forward, Get("Fire").transform.position - arrow.position), 0, 2);
		// After four seconds the scenery scripts have run: the glow texture has scrolled past
		// 0.09, and the car has turned past 4.5 degrees.
		Assert.True(Get("Glow").GetComponent<Renderer>().material.mainTextureOffset.x > 0.09f);
		Assert.True(Get("Car").transform.eulerAngles.y > 4.5f);
		Assert.Equal(new Vector3(-1, 0, 0), Get("Hospital").GetComponent<MeshFilter>().mesh.vertices[0]);
		Assert.Equal(500, Camera.main.layerCullDistances[12]);
		Rigidbody ball = Get("Ball").GetComponent<Rigidbody>();
		Assert.Equal(new Vector3(0, 0, 1), ball.velocity);
		// After the off message, the ball is kinematic 0.2 s later and is not again 0.2 s after
		// that.
		Play.Do("send Ball off\nwait 0.2");
		Assert.True(ball.isKinematic);
		Play.Do("wait 0.2");
		Assert.False(ball.isKinematic);
		// After S the glow is unparented and stays where it was a second later.
		Play.Do("key S");
		Vector3 glow = Get("Glow").transform.position;
		Play.Do("wait 1");
		Assert.Null(Get("Glow").transform.parent);
		Assert.Equal(glow, Get("Glow").transform.position);
		// The pref is set directly, so R, which reattaches the glow, now also starts the music.
		PlayerPrefs.SetInt("sound", 1);
		s = Play.Do("key R\nscreen");
		Assert.Contains("log: sound play music", s);
		Assert.NotNull(Get("Glow").transform.parent);
	}

	// FireScript: each threshold cuts the flames once, the cuts compound; a hit that overshoots is held at 0, which puts it out.
	[Theory]
	[InlineData(7010, 50, 1, true)]
	[InlineData(7005, 25, 1, true)]
	[InlineData(4995, 16.25, 1, true)]
	[InlineData(2495, 8.125, 0.5, true)]
	[InlineData(5, 8.125, 0.5, false)]
	public void Fire_CutsAtThresholdsAndGoesOutAtExactlyZero(int health, float emission, float size, bool burning)
	{
		Play.Start("fire", "NoHelp=#1");
		// Power and Fly leave the water on the fire; the health is then forced to the value of
		// each row.
		Play.Do(Menu + Power + Fly);
		FireScript.fireHealth = health;
		// In 0.04 s of water, a burning fire loses exactly 20 health.
		Play.Do("wait 0.04");
		// Each row starts near a different cut, and the expected emission compounds: 50 at 7010,
		// halved to 25 from 7005, times 0.65 to 16.25 from 4995, and halved to 8.125 with size 0.5
		// from 2495.
		foreach (string core in new[] { "OuterCore", "InnerCore" })
		{
			ParticleEmitter e = Get(core).GetComponent<ParticleEmitter>();
			// Each cut sets min and max emission to the same value; they are compared to 3 decimal
			// places.
			Assert.Equal(emission, e.maxEmission, 3);
			Assert.Equal(emission, e.minEmission, 3);
			Assert.Equal(size, e.maxSize);
			Assert.Equal(burning, e.emit);
		}
		Assert.Equal(burning ? health - 20 : 0, FireScript.fireHealth);
		// Once the fire is out it loses its Fire tag.
		Assert.Equal(burning ? "Fire" : "Untagged", Get("Fire").tag);
	}

	// LandingPoint: the hospital waits for the first landing, the landing area for the fire to be out.
	[Theory]
	[InlineData("wait 5\n")]
	[InlineData(Power + Fly + Down)]
	public void LandingPoints_TakeNoLandingOutOfTurn(string input)
	{
		Play.Start("fire", "NoHelp=#1");
		// Row 1 sits 5 s on the hospital pad without power. Row 2 lands on the landing area after
		// only the few seconds of water in Fly, before the fire is out.
		string s = Play.Do(Menu + input + "screen");
		Assert.False(Get("Gunship").GetComponent<HeliController>().start);
		Assert.DoesNotContain("\"Black\"", s);
		Assert.False(LandingPoint.reachedFirstLP || LandingPoint.reachedSecondLP);
		Assert.False(Get("LandingPoint1").GetComponent<CapsuleCollider>().enabled || Get("LandingPoint2").GetComponent<CapsuleCollider>().enabled);
	}

	// LevelTimer: it counts down to GAME OVER unless the first landing stops it.
	[Theory]
	[InlineData("wait 91\n", true)]
	[InlineData(Power + Fly + "wait 20\n" + Down + "wait 60\n", false)]
	public void LevelTimer_StopsAtTheFirstLandingElseEndsTheGame(string input, bool over)
	{
		Play.Start("fire", "NoHelp=#1");
		// Level 1 gives 90 s. Row 1 waits 91 s, past that limit; row 2 lands first, then waits 60
		// s with the timer stopped above 0.
		string s = Play.Do(Menu + input + "screen");
		Assert.Equal(over, s.Contains("label \"GAME OVER\""));
		Assert.Equal(over, Timer.timer <= 0);
	}

	// LevelsScript: level n's fire, landing area and time; past level 10 the time falls back to level 1's.
	[Theory]
	[InlineData("click 10\nclick START\n", "(0.0, 2.0, 76.0)", "(0.0, 0.0, 64.0)", 180)]
	[InlineData("click 10\nclick START\nwait 3.1\nclick Close\nsend Plane Missioncomplete\nclick NEXT\n", "(0.0, 2.0, 40.0)", "(0.0, 0.0, 28.0)", 90)]
	public void LevelsScript_PlacesAndTimesEachLevel(string input, string fire, string landing, float time)
	{
		Play.Start("fire", "UnlockedLevel10=TRUE");
		// Row 1 is level 10: fire at z 76, landing at 64 and 180 s. Row 2 completes level 10 by
		// message and takes NEXT to level 11, at z 40 and 28 with 90 s. In both rows the landing
		// area is 12 short of the fire.
		string s = Play.Do("click PLAY\n" + input + "wait 3.1\nwhere Fire\nwhere LandingPoint1");
		Assert.Contains("Fire at " + fire, s);
		Assert.Contains("LandingPoint1 at " + landing, s);
		Assert.Equal(time, Timer.timer);
	}

	// Pause: completing fire level n unlocks level n + 1.
	[Theory]
	[InlineData(5)]
	[InlineData(9)]
	public void MissionComplete_UnlocksTheNextLevel(int n)
	{
		Play.Start("fire", "NoHelp=#1", "UnlockedLevel" + n + "=TRUE");
		// The Missioncomplete message ends the level without flying; the row for 9 unlocks level
		// 10.
		Assert.Contains("UnlockedLevel" + (n + 1) + " = TRUE", Play.Do("click PLAY\nclick " + n + "\nclick START\nwait 3.1\nsend Plane Missioncomplete\nprefs"));
	}
}
