/*
 * Plays the game through Program.Command exactly as typed lines would, then checks the engine's
 * records: Engine.drawn for what the GUI showed, Engine.objects for scene state, Engine.urls for
 * opened links, and PlayerPrefs for saved progress. The constructor clears all that static state
 * and reopens the main menu before every test. Parallel runs are switched off because all tests
 * share that one static engine.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each part of the game played through the example's commands, as a user types them.
public class GameTests {

	public GameTests () {
		Engine.Reset();
		Program.Begin();
	}

	/// <summary>
	/// Only enabled items count, so a button drawn greyed out reads as absent.
	/// </summary>
	static bool Drawn (string kind, string text) {
		return Engine.drawn.Any(d => d.kind == kind && d.text == text && d.enabled);
	}

	static GameObject Find (string name) {
		return Engine.objects.First(o => o.name == name);
	}

	/// <summary>
	/// This clicks one unit inside the top-left corner of the newest item with that text, of any
	/// kind, so it reaches textures and disabled buttons that clicking by text skips.
	/// </summary>
	static string ClickOn (string texture) {
		Rect r = Engine.drawn.Last(d => d.text == texture).rect;
		return Program.Command("click "+(r.x+1)+" "+(r.y+1));
	}

	static void Fly (int level) {
		Program.Command("click Play");
		Program.Command("click "+level);
		Program.Command("click Start");
	}

	static void Hold (string key, int frames) {
		Program.Command("press "+key);
		Program.Command("frames "+frames);
		Program.Command("release "+key);
	}

	/// <summary>
	/// If w pushes the drone at its default speed of 10, each 0.02-second frame covers 0.2 units.
	/// So 150 frames reach z 30, the level-1 spot at 15*(1+1), and Land(825) reaches z 165, the
	/// level-10 spot at 15*11. The ctrl hold then brings the drone down onto the spot.
	/// </summary>
	static void Land (int frames) {
		Hold("w",frames);
		Hold("ctrl",30);
	}

	static bool Facing (string name) {
		Transform pointer = Find("Pointer").transform;
		Vector3 to = (Find(name).transform.position-pointer.position).normalized;
		Vector3 f = pointer.forward;
		// A dot product of 0.9999 between unit vectors allows about 0.8 degrees between the
		// pointer's forward and the target.
		return f.x*to.x+f.y*to.y+f.z*to.z > 0.9999f;
	}

	[Fact]
	public void MainMenuOpensItsLinksAndTheLevelSelection () {
		Program.Command("click More Games");
		ClickOn("ButtonGPlay");
		Assert.Equal(new[] { "http://zalnetor.example/", "https://play.google.com/store/apps/details?id=com.ZalneTor.DroneFlyingSim2" },Engine.urls);
		Program.Command("click Play");
		GameObject menu = GameObject.Find("Menu");
		Assert.Null(menu.GetComponent<MenuMain>());
		Assert.NotNull(menu.GetComponent<MenuLevelSelection>());
	}

	[Fact]
	public void CreditsOpenTheirLinksAndGoBack () {
		Program.Command("click Credits");
		Assert.True(Drawn("Label","Music by:"));
		Program.Command("click Ashton Manor - Kevin MacLeod\\nwww.incompetech.com");
		Program.Command("click Licensed under Creative Commons: \\nBy Attribution 3.0");
		Assert.Equal(new[] { "http://incompetech.com", "http://creativecommons.org/licenses/by/3.0/" },Engine.urls);
		Program.Command("click Back");
		Assert.True(Drawn("Button","Play"));
	}

	[Fact]
	public void LevelSelectionOpensOnlyUnlockedLevels () {
		Program.Command("click Play");
		Assert.False(Drawn("Button","2"));
		// Level 2 is still locked, so its button is drawn disabled; GUI.Button ignores a click
		// while GUI.enabled is off, so the scene stays at 0.
		ClickOn("2");
		Assert.Equal(0,Application.loadedLevel);
		Program.Command("click Back");
		Assert.True(Drawn("Button","Play"));

		PlayerPrefs.SetInt("level",1);
		Program.Command("click Play");
		Assert.False(Drawn("Button","3"));
		Program.Command("click 2");
		Assert.Equal(2,Application.loadedLevel);
	}

	[Fact]
	public void ControlsScreenPausesUntilStart () {
		Program.Command("click Play");
		Program.Command("click 1");
		Program.Command("press w");
		Program.Command("frames 10");
		Assert.Equal(0,Find("Drone").transform.position.z);
		Program.Command("click Start");
		Program.Command("frames 10");
		Assert.True(Find("Drone").transform.position.z > 0);
	}

	[Fact]
	public void KeysMoveAndTurnTheDroneAndClimbingStopsAtMaxHeight () {
		Fly(1);
		Transform drone = Find("Drone").transform;
		foreach (string key in new[] { "w", "e", "d" }){
			Hold(key,10);
		}
		Assert.True(drone.position.z > 1 && drone.position.x > 1);
		Assert.True(drone.forward.x > 0.2f);

		Hold("shift",100);
		// Starting from y 5, 100 frames at 0.2 units would reach 25; the range checks that the
		// climb stops at the maxHeight of 20 that Build sets.
		Assert.InRange(drone.position.y,20,20.3f);
		Hold("ctrl",10);
		Assert.True(drone.position.y < 19);
	}

	[Fact]
	public void PointerTurnsToTheNearestActiveHoopThenTheParkingSpot () {
		PlayerPrefs.SetInt("level",1);
		Fly(2);
		Program.Command("frames 100");
		Assert.True(Facing("Hoop 1"));
		Assert.False(Find("ParkingSpot").activeSelf);

		Hold("w",100);
		Program.Command("frames 150");
		Assert.False(Find("Hoop 1").activeSelf);
		Assert.True(Facing("Hoop 2"));

		Hold("w",80);
		Program.Command("frames 150");
		Assert.True(Find("ParkingSpot").activeSelf);
		Assert.True(Facing("ParkingSpot"));
	}

	[Fact]
	public void WallCrashesTheDroneThenRetryAndMainMenu () {
		Fly(1);
		Program.Command("press e");
		Program.Command("frames 60");
		Assert.True(Drawn("Label","Crashed"));
		Assert.False(Find("Pointer").activeSelf);
		Transform drone = Find("Drone").transform;
		float y = drone.position.y;
		Program.Command("frames 10");
		Assert.True(drone.position.y < y-0.5f);

		Program.Command("click Retry");
		Assert.Equal(1,Application.loadedLevel);
		Program.Command("click Start");
		Program.Command("frames 60");
		Program.Command("click Main Menu");
		Assert.Equal(0,Application.loadedLevel);
		Assert.True(Drawn("Button","Play"));
	}

	[Fact]
	public void LandingClearsTheLevelAndSavesProgress () {
		Fly(1);
		Land(150);
		Assert.True(Drawn("Label","Cleared Level 1"));
		Assert.Equal(1,PlayerPrefs.GetInt("level"));
		Program.Command("click Next Level");
		Assert.Equal(2,Application.loadedLevel);
	}

	[Fact]
	public void LandingOnTheLastLevelClearsAllLevels () {
		PlayerPrefs.SetInt("level",9);
		Fly(10);
		Land(825);
		Assert.True(Drawn("Label","Cleared All Levels"));
		Assert.False(Drawn("Button","Next Level"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelKeepsHigherProgress () {
		PlayerPrefs.SetInt("level",3);
		Fly(1);
		Land(150);
		Assert.True(Drawn("Label","Cleared Level 1"));
		Assert.Equal(3,PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void MenusShareOneMusicObjectAndTheBanner () {
		Fly(1);
		Assert.True(AdBanner.shown);
		Program.Command("press e");
		Program.Command("frames 60");
		// With the banner 50 high, the Crashed label sits at y 122, which shows the end menu
		// starting below the banner.
		Assert.Equal(AdBanner.height+72,Engine.drawn.Last(d => d.text == "Crashed").rect.y);
		Program.Command("click Main Menu");
		Assert.False(AdBanner.shown);
		Assert.Single(Engine.objects,o => o.name == "Music(Clone)");

		GameObject.Find("Music(Clone)").GetComponent<MuteButton>().amazonAppStore = true;
		Program.Command("click Play");
		Assert.True(Drawn("Button","Back"));
		Assert.False(Drawn("Button","More Games"));

		Utility.instance.loading = true;
		Program.Command("frames 1");
		Assert.Empty(Engine.drawn);
	}
}
