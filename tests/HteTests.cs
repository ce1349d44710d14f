// The helicopter, truck and excavator game through the example's scenes: one test per job, then the
// rules they rest on (phase and direction, phase reloads, the attach speed window, the truck's
// arrival, the scoop, the truck's first contact).
using UnityEngine;
using Xunit;

/// <summary>
/// The game is driven as in FireTests, through Play.Start and Play.Do scripts.
/// HeliTruckExcavTimer.timer and the currentState and reverse of LevelControl are static, so they
/// can be read across reloads.
/// </summary>
public class HteTests
{
	// Power on, rise about 20 over the pad and open the magnet.
	const string Lift = "tap 1090 610\nhold 100 600 0.5\nwait 6\ntap 1090 610\nwait 6.5\n";
	// Typed input that wins each phase from its first frame.
	const string Heli = Lift + "axis 0 0.5\nwait 4\naxis 0 0\nwait 2";
	/// <summary>
	/// This drives the reverse heli phase: Lift, 5 s forward and 5 s back, another tap at 1090 610,
	/// then two holds at 300 600 to come down.
	/// </summary>
	const string HeliBack = Lift + "axis 0 0.5\nwait 5\naxis 0 -0.5\nwait 5\naxis 0 0\ntap 1090 610\nwait 7\nhold 300 600 2\nwait 5\nhold 300 600 0.3\nwait 3";
	/// <summary>
	/// This drives the truck phase: 1.5 s at full throttle, then 7 s to come to a stop.
	/// </summary>
	const string Truck = "axis 0 1\nwait 1.5\naxis 0 0\nwait 7";
	/// <summary>
	/// This drives the excavator phase: Q then E, with 2.5 s for the fade to MISSION COMPLETE.
	/// </summary>
	const string Excav = "key Q\nkey E\nwait 2.5";

	// From the tap screen through the menu and the loading scene into level n.
	static string Level(int n, bool help = false)
	{
		// With help false the seed is NoHelp 1 and the level opens straight into play; with true
		// it is 0 and the help screen shows.
		Play.Start("hte", "UnlockedLevel" + n + "=TRUE", "NoHelp=#" + (help ? 0 : 1));
		// Space leaves the tap screen, and 6.1 s covers the loading screen, which is still up at
		// 5.9 s.
		return Play.Do("key Space\nclick PLAY\nclick " + n + "\nclick START\nwait 6.1\nscreen");
	}

	static T Get<T>(string name) where T : Component { return Engine.FindAny(name).GetComponent<T>(); }

	[Fact]
	public void TapScreenBlinksAndATapOpensTheMenu()
	{
		Play.Start("hte");
		// The label blinks: alpha 0.98 at first and 0.51 half a second later.
		Assert.Contains("label \"TAP TO CONTINUE\" (416,504 768x216) alpha 0.98", Play.Do("screen"));
		Assert.Contains("alpha 0.51", Play.Do("wait 0.5\nscreen"));
		string s = Play.Do("tap 640 300\nscreen");
		Assert.Contains("scene HTE_MainMenu", s);
		Assert.Contains("sound one-shot click", s);
	}

	[Fact]
	public void MenuLevelsSoundHelpRatingAndStart()
	{
		Play.Start("hte", "RateUs=TRUE", "UnlockedLevel3=TRUE");
		// RATE NOW and MORE APPS each open a store page, which shows as an OpenURL log; ON turns
		// sound off.
		string s = Play.Do("key Space\nscreen\nclick RATE NOW\nclick 2\nclick ON\nclick MORE APPS\nclick PLAY\nscreen");
		Assert.Contains("label \"RATE US\"", s);
		Assert.Contains("log: OpenURL https://play.google.com/store/apps/details?id=com.example.helicopter.crane.truck.transporter&hl=en", s);
		Assert.Contains("log: OpenURL https://play.google.com/store/apps/developer?id=Example+Studio+Games", s);
		Assert.Contains("button \"3\"", s);
		Assert.Equal(6, s.Split("label \"n\"").Length - 1);
		Assert.Equal(0, AudioListener.volume);
		// START saves the level number, sound off and the rate prompt cleared, and destroys the
		// banner ad. NoHelp = 1 follows the click on 2 before PLAY.
		s = Play.Do("click 3\nclick START\nscreen\nprefs");
		Assert.Contains("Ads: banner destroyed", s);
		Assert.Contains("scene HTE_LoadingScreen", s);
		foreach (string p in new[] { "LoadedLevel = 3", "NoHelp = 1", "Sound = FALSE", "RateUs = FALSE" }) Assert.Contains(p, s);
		// In the second run 2 is not clicked, so NoHelp is saved as 0 though it was seeded 1. OFF
		// brings the sound button back to ON, and Escape on the menu quits.
		Play.Start("hte", "RateUs=TRUE", "NoHelp=#1");
		s = Play.Do("key Space\nclick DO NOT SHOW AGAIN\nclick OFF\nscreen\nkey Escape\nprefs");
		Assert.Contains("button \"ON\"", s);
		Assert.Contains("NeverShowRate = 1", s);
		Assert.Contains("NoHelp = 0", s);
		Assert.True(Host.Quitted);
	}

	[Fact]
	public void LoadingShowsTheMissionThenLoadsTheLevel()
	{
		Play.Start("hte", "UnlockedLevel8=TRUE");
		// The briefing for level 8 shows its 600 s limit and five objectives, and the level loads
		// just after 6 s.
		string s = Play.Do("key Space\nclick PLAY\nclick 8\nclick START\nwait 5.9\nscreen");
		Assert.Contains("text \"Mission 8\"", s);
		Assert.Contains("text \"Time Limit: 600\"", s);
		Assert.Contains("This Mission Has five objectives", s);
		Assert.Contains("scene HTE_Level", Play.Do("wait 0.2\nscreen"));
	}

	[Fact]
	public void TruckLevelPlacesAndShowsItsPhase()
	{
		// Level 2 places the truck and trailer at z 40, its camera 15 behind, and the excavation
		// point and road snow at 70; three of the nine objects are inactive.
		Assert.Contains("log: Analytics: screen Level2", Level(2));
		string s = Play.Do("where Truck\nwhere TruckCam\nwhere ExcavPoint\nwhere RoadSnow\nwhere DummyTrailer\nwhere MiniMap\nwhere Heli\nwhere Container\nwhere Excavator");
		Assert.Contains("Truck at (0.0, 1.0, 40.0) active", s);
		Assert.Contains("TruckCam at (0.0, 2.0, 25.0) active", s);
		Assert.Contains("ExcavPoint at (0.0, 1.0, 70.0) active", s);
		Assert.Contains("RoadSnow at (0.0, 0.0, 70.0) active", s);
		Assert.Contains("DummyTrailer at (0.0, 1.0, 40.0) active", s);
		Assert.Contains("MiniMap at (0.0, 0.0, 0.0) active", s);
		Assert.Equal(3, s.Split(" inactive").Length - 1);
	}

	[Theory]
	[InlineData("Close", 0)]
	[InlineData("Do Not Show Again", 1)]
	public void HelpStopsPlayUntilClosed(string button, int noHelp)
	{
		// With help on, the level is frozen behind it: timeScale is 0, the heli and its damage are
		// disabled, there is no pause button and the timer is held at 480.
		string s = Level(1, true) + Play.Do("wait 1\nwhere HeliHelp");
		HeliController heli = Get<HeliController>("Heli");
		Assert.Contains("button \"" + button + "\"", s);
		Assert.Contains("HeliHelp at (0.0, 0.0, 0.0) active", s);
		Assert.DoesNotContain("PAUSE@", s);
		Assert.Equal(0, Time.timeScale);
		Assert.False(heli.enabled);
		Assert.False(Get<DamageManager>("Heli").enabled);
		Assert.Equal(480, HeliTruckExcavTimer.timer);
		// Either button hides the help, saves its NoHelp choice and restarts play; a second later
		// the count runs and the pause button is drawn.
		s = Play.Do("click " + button + "\nwait 1\nwhere HeliHelp\nscreen\nprefs");
		Assert.Contains("HeliHelp at (0.0, 0.0, 0.0) inactive", s);
		Assert.Contains("NoHelp = " + noHelp, s);
		Assert.Contains("label \"478\"", s);
		Assert.Contains("PAUSE@", s);
		Assert.DoesNotContain("Exception", s);
		Assert.True(heli.enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HeliCarriesTheContainerToItsZone()
	{
		Level(1);
		// After power on, three taps at 1150 460 step a setting through MED, MAX and MIN in that
		// order.
		string s = Play.Do("tap 1090 610\ntap 1150 460\nscreen\ntap 1150 460\nscreen\ntap 1150 460\nscreen");
		Assert.Contains("sound play rotor", s);
		Assert.Matches("(?s)label \"MED\".*label \"MAX\".*label \"MIN\"", s);
		// The heli rises 6 s to a height of 20.8 and opens the magnet, then tilts forward 2 s over
		// the container. The container attaches and loses its minimap icon, and the truck point
		// becomes the shown goal.
		s = Play.Do("hold 100 600 0.5\nwait 6\nwhere Heli\ntap 1090 610\nwait 6.5\ntilt 0 0.4375 0\nwait 2\nwhere Container\nwhere TruckPoint\nscreen");
		Assert.Contains("Heli at (0.0, 20.8, 0.0) active", s);
		Assert.Contains("log: AttacH", s);
		Assert.Contains("MiniMap: icon of Container removed", s);
		Assert.Contains("Container at (0.0, -0.7,", s);
		Assert.Contains("TruckPoint at (0.0, 2.0, 40.0) active", s);
		Assert.True(Get<bl_MiniMapItem>("TruckPoint").shown);
		// Five seconds later the container is in its zone, so the truck point hides and the
		// mission completes.
		s = Play.Do("wait 5\nwhere Container\nwhere TruckPoint\nscreen");
		Assert.Contains("TruckPoint at (0.0, 2.0, 40.0) inactive", s);
		Assert.Contains("label \"MISSION COMPLETE\"", s);
	}

	[Fact]
	public void TruckParksOnlyAtExactlyZeroWithTheTrailerBraking()
	{
		Level(2);
		TrailerScript trailer = Get<TrailerScript>("Trailer");
		// The trailer wheels brake at 500 while standing, release to 0 under throttle, and brake
		// at 500 again when the throttle is let go.
		Assert.Equal(500, trailer.RL1.brakeTorque);
		Play.Do("axis 0 1\nwait 1.5");
		Assert.Equal(0, trailer.RR2.brakeTorque);
		// In the zone but still rolling: not there yet.
		string s = Play.Do("axis 0 0\nwait 2.5\nwhere Truck\nscreen");
		Assert.Equal(500, trailer.RL2.brakeTorque);
		Assert.Matches("Truck at \\(0.0, 1.0, 6[4-9]\\.", s);
		Assert.DoesNotContain("\"Black\"", s);
		Assert.True(Get<CanControlScript>("Truck").currentSpeed > 0);
		// Three seconds later the speed is exactly 0 and the black fade starts; two seconds after
		// that the mission completes.
		s = Play.Do("wait 3\nscreen");
		Assert.Equal(0, Get<CanControlScript>("Truck").currentSpeed);
		Assert.Contains("texture \"Black\"", s);
		Assert.Contains("label \"MISSION COMPLETE\"", Play.Do("wait 2\nscreen"));
		// Tilted, a phone held nearly level counts as no throttle and parks the truck.
		Level(2);
		Assert.Contains("label \"MISSION COMPLETE\"", Play.Do("tilt 0 0.5 0\nwait 3\ntilt 0 0.02 0\nwait 20\nscreen"));
	}

	[Fact]
	public void ExcavatorScoopsRoadSnowOntoTheTrailer()
	{
		Level(3);
		// The Snow renderer of the trailer stands for its load and starts hidden.
		MeshRenderer load = Engine.FindAny("DummyTruckTrailer").transform.FindChild("Snow").GetComponent<MeshRenderer>();
		// A scoop-down hold at 1090 430 takes the first road snow piece and brings up
		// ImaginarySnow.
		string s = Play.Do("hold 1090 430 0.1\nwhere SnowPiece0\nwhere ImaginarySnow");
		Assert.Contains("no object \"SnowPiece0\"", s);
		Assert.Contains("ImaginarySnow at (0.0, 1.0, 75.0) active", s);
		Assert.False(load.enabled);
		// A dump at 1090 610 hides the carried snow and shows the trailer load, and 2.5 s later
		// the mission completes.
		s = Play.Do("hold 1090 610 0.1\nwhere ImaginarySnow\nwait 2.5\nscreen");
		Assert.True(load.enabled);
		Assert.Contains("ImaginarySnow at (0.0, 1.0, 75.0) inactive", s);
		Assert.Contains("label \"MISSION COMPLETE\"", s);
	}

	[Fact]
	public void ReachedFadesToMissionCompleteAndNextUnlocks()
	{
		Level(3);
		// Q then E completes level 3. At 0.5 s a full-screen black is partly faded in, and by 2 s
		// the end menu is up.
		Assert.Matches("texture \"Black\" \\(0,0 1280x720\\) alpha 0\\.[1-9]", Play.Do("key Q\nkey E\nwait 0.5\nscreen"));
		string s = Play.Do("wait 1.5\nscreen");
		foreach (string b in new[] { "label \"MISSION COMPLETE\"", "button \"NEXT\"", "button \"RESTART\"", "button \"MENU\"" }) Assert.Contains(b, s);
		// NEXT unlocks and loads level 4, and resets the phase to 0 for it.
		s = Play.Do("click NEXT\nscreen\nprefs");
		Assert.Contains("text \"Mission 4\"", s);
		Assert.Contains("UnlockedLevel4 = TRUE", s);
		Assert.Contains("LoadedLevel = 4", s);
		Assert.Equal(0, LevelControl.currentState);
	}

	[Fact]
	public void TimerCountsShowsTheObjectiveAndEndsTheGame()
	{
		Level(1);
		// The objective text appears between 1.4 s and 1.6 s into the level and is gone by 10.1 s.
		Assert.DoesNotContain("text \"", Play.Do("wait 1.4\nscreen"));
		Assert.Contains("text \"Use Heli's Magnet to pick up the Shipping Container. Take it and drop it in its destination zone\"", Play.Do("wait 0.2\nscreen"));
		string s = Play.Do("wait 8.5\nscreen");
		Assert.DoesNotContain("text \"", s);
		// From 480 at the start, the label reads 469 about ten seconds in; another 470 s runs the
		// count out to GAME OVER.
		Assert.Contains("label \"469\"", s);
		Assert.Contains("label \"GAME OVER\"", Play.Do("wait 470\nscreen"));
	}

	[Fact]
	public void PauseStopsThePlayerRestartsAndGoesToTheMenu()
	{
		Level(2);
		CanControlScript truck = Get<CanControlScript>("Truck");
		// The pause button at 100 80 disables the truck and its engine sound, pauses listener
		// audio and freezes the timer, so throttle moves nothing.
		string s = Play.Do("tap 100 80\nscreen");
		float t = HeliTruckExcavTimer.timer;
		Assert.Contains("label \"GAME PAUSED\"", s);
		Assert.False(truck.enabled);
		Assert.False(truck.playerAudio.audio.enabled);
		Assert.True(AudioListener.pause);
		Assert.Contains("Truck at (0.0, 1.0, 40.0)", Play.Do("axis 0 1\nwait 1\naxis 0 0\nwhere Truck"));
		Assert.Equal(t, HeliTruckExcavTimer.timer);
		Play.Do("click RESUME");
		Assert.True(truck.enabled && truck.playerAudio.audio.enabled && !AudioListener.pause);
		// Escape also pauses. RESTART goes back through the loading screen with the phase reset to
		// 0, and MENU returns to the main menu.
		Assert.Contains("label \"GAME PAUSED\"", Play.Do("key Escape\nscreen"));
		Assert.Contains("scene HTE_LoadingScreen", Play.Do("click RESTART\nscreen"));
		Assert.Equal(0, LevelControl.currentState);
		Assert.Contains("label \"RATE US\"", Play.Do("wait 6.1\nkey Escape\nclick MENU\nscreen"));
	}

	[Fact]
	public void HardLandingsCostHeliHpUntilItExplodes()
	{
		Level(1);
		DamageManager heli = Get<DamageManager>("Heli");
		// A climb followed by a 3 s descent hold makes one hard landing, and each costs 300 HP:
		// 700 after one, 100 after three. Smoke starts only at the low value, and a fourth landing
		// destroys the heli.
		const string Dive = "hold 100 600 0.3\nwait 4\nhold 300 600 3\n";
		string s = Play.Do("tap 1090 610\n" + Dive + "wait 1\nscreen");
		Assert.Equal(700, heli.HP);
		Assert.Contains("texture \"bar\" (384,18 3", s);
		Assert.False(heli.smoke.particleEmitter.emit);
		Play.Do(Dive + Dive);
		Assert.Equal(100, heli.HP);
		Assert.True(heli.smoke.particleEmitter.emit);
		s = Play.Do(Dive + "wait 0.5\nscreen\nwhere Heli\nwhere Explosion(Clone)");
		Assert.Contains("label \"GAME OVER\"", s);
		Assert.Contains("no object \"Heli\"", s);
		Assert.Contains("Explosion(Clone) at (0.0, 1.0, 0.0) active", s);
		Assert.InRange(GameObject.Find("Explosion(Clone)").transform.FindChild("Flash").GetComponent<Light>().intensity, 0, 7.5f);
	}

	[Fact]
	public void CamerasCycleAndIconsMarkTheNextGoal()
	{
		// Level 4 starts on the truck, so the trailer icon is shown and the icon of the excavation
		// point is not.
		Level(4);
		Assert.True(Get<bl_MiniMapItem>("DummyTrailer").shown);
		Assert.False(Get<bl_MiniMapItem>("ExcavPoint").shown);
		// C twice steps TruckCam through two more views, and the tap at 1150 80 brings back the
		// first at (0, 2, 87).
		string s = Play.Do("where TruckCam\nkey C\nwait 3\nwhere TruckCam\nkey C\nwait 3\nwhere TruckCam\ntap 1150 80\nwait 4\nwhere TruckCam");
		Assert.Matches("(?s)\\(0.0, 2.0, 87.0\\).*\\(0.0, 9.0, 88.0\\).*\\(0.0, 26.0, 72.3\\).*\\(0.0, 2.0, 87.0\\)", s);
		Level(3);
		// On level 3 the tap alone steps ExcavCam through three views and back to the first.
		s = Play.Do("where ExcavCam\ntap 1150 80\nwait 3\nwhere ExcavCam\ntap 1150 80\nwait 4\nwhere ExcavCam\ntap 1150 80\nwait 4\nwhere ExcavCam");
		Assert.Matches("(?s)\\(0.0, 7.0, 60.0\\).*\\(-10.0, 7.0, 72.0\\).*\\(10.0, 7.0, 72.0\\).*\\(0.0, 7.0, 60.0\\)", s);
	}

	// Rules the jobs rest on.

	[Theory]
	[InlineData(1, 1, false, 480, "Container at (0.0, 1.5, 10.0) active")]
	[InlineData(2, 2, false, 480, "Truck at (0.0, 1.0, 40.0) active")]
	[InlineData(3, 3, false, 480, "Excavator at (0.0, 1.0, 70.0) active")]
	[InlineData(4, 2, true, 480, "Truck at (0.0, 1.0, 72.0) active")]
	[InlineData(5, 1, true, 480, "Container at (0.0, 1.5, 40.0) active")]
	[InlineData(6, 1, false, 480, "Container at (0.0, 1.5, 10.0) active")]
	[InlineData(7, 2, true, 480, "Truck at (0.0, 1.0, 72.0) active")]
	[InlineData(8, 1, false, 600, "Container at (0.0, 1.5, 10.0) active")]
	public void LevelPicksItsPhaseDirectionAndTime(int level, int phase, bool reverse, int time, string placed)
	{
		Level(level, true);
		// Help stays on, so the phase, timer and positions are read before anything moves. Levels
		// 4, 5 and 7 run in reverse, with the truck at z 72 or the container at z 40, and only
		// level 8 gives 600 s.
		Assert.Equal(phase, LevelControl.currentState);
		Assert.Equal(reverse, LevelControl.reverse);
		Assert.Equal(time, HeliTruckExcavTimer.timer);
		Assert.Contains(placed, Play.Do("where " + placed.Split(' ')[0]));
	}

	[Theory]
	[InlineData(6, "1F Heli 2F Truck 3F Excav", "MISSION COMPLETE")]
	[InlineData(7, "2R Truck 1R HeliBack", "MISSION COMPLETE")]
	[InlineData(8, "1F Heli 2F Truck 3F Excav 2R Truck 1R HeliBack", "GAME COMPLETE")]
	public void MultiPhaseLevelsReloadIntoTheNextPhase(int level, string phases, string end)
	{
		// Each pair in phases is the expected state with F or R, then the script that wins it.
		// Level 8 runs all five, forward 1 to 3 and then back 2 to 1.
		Level(level);
		string[] p = phases.Split(' ');
		float left = 600;
		for (int i = 0; i < p.Length; i += 2)
		{
			// Each reload goes on with the next phase and the time left.
			Assert.Equal(p[i], LevelControl.currentState + (LevelControl.reverse ? "R" : "F"));
			// The time carries over: left starts at 600 and becomes the reading minus 1 each pass,
			// so each later phase must start above 300 and at least a second lower.
			Assert.InRange(HeliTruckExcavTimer.timer, 300, left);
			left = HeliTruckExcavTimer.timer - 1;
			Play.Do(p[i + 1] == "Heli" ? Heli : p[i + 1] == "HeliBack" ? HeliBack : p[i + 1] == "Truck" ? Truck : Excav);
		}
		Assert.Contains("label \"" + end + "\"", Play.Do("screen"));
	}

	[Fact]
	public void ContainerAttachesOnlyBetweenSpeedsMinus5And10()
	{
		Level(1);
		HeliController heli = Get<HeliController>("Heli");
		// Over it at more than 10, back over it at less than -5, then slowly.
		Assert.Contains("Heli at (0.0, 20.8, 2", Play.Do(Lift + "axis 0 1\nwait 2\nwhere Heli"));
		Assert.False(heli.attached);
		Assert.Contains("Heli at (0.0, 20.8, -", Play.Do("axis 0 -1\nwait 3\nwhere Heli"));
		Assert.False(heli.attached);
		// Neither fast pass moved the container from its start at z 10.
		Assert.Contains("Container at (0.0, 1.5, 10.0)", Play.Do("where Container"));
		Play.Do("axis 0 0.5\nwait 5");
		Assert.True(heli.attached);
	}

	[Fact]
	public void ScoopTakesOnePieceIntoAnEmptyBucketAndDumpsOnlyAFullOne()
	{
		Level(3);
		// Q then a 1 s scoop-down hold removes exactly one of the three pieces.
		string s = Play.Do("key Q\nhold 1090 430 1\nwhere SnowPiece0\nwhere SnowPiece1\nwhere SnowPiece2");
		Assert.Equal(1, s.Split("no object").Length - 1);
		// Full, it takes no more road snow.
		s = Play.Do("axis 0 0.3\nwait 1\naxis 0 0\nwait 3\nkey Q\nwhere SnowPiece1");
		Assert.Contains("SnowPiece1 at (0.0, 1.0, 81.0) active", s);
		// Empty over the trailer, scoop-down loads nothing.
		Level(3);
		s = Play.Do("axis 0 -0.3\nwait 0.5\naxis 0 0\nwait 5\nhold 1090 610 0.3\nwait 3\nscreen");
		Assert.DoesNotContain("MISSION COMPLETE", s);
		Assert.False(Engine.FindAny("DummyTruckTrailer").transform.FindChild("Snow").GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void FirstTruckContactCostsNothingThenEachHit20()
	{
		Level(2);
		TruckDamageManager truck = Get<TruckDamageManager>("Truck");
		// On the ground from its first frame: that contact is free; then three pieces of road snow.
		Assert.Equal(100, truck.HP);
		Play.Do("axis 0 1\nwait 3");
		// Driving forward costs 20 per piece of road snow: 100 less 3 × 20 gives 40.
		Assert.Equal(40, truck.HP);
		// Four seconds in reverse ends the game: the truck and trailer are removed and an
		// explosion is spawned.
		string s = Play.Do("axis 0 -1\nwait 4\nscreen\nwhere Truck\nwhere Trailer\nwhere Explosion(Clone)");
		Assert.Contains("label \"GAME OVER\"", s);
		Assert.Contains("no object \"Truck\"", s);
		Assert.Contains("no object \"Trailer\"", s);
		Assert.Contains("Explosion(Clone) at", s);
	}
}
