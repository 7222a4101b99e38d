/*
 * Plays the game through the example's Host the way a player would, one command sequence per test,
 * and checks the objects' active state, their Text labels, saved PlayerPrefs ints, game-time
 * effects and console output. Every test starts from a new Host, built directly or through Play,
 * whose constructor clears PlayerPrefs, sets timeScale to 1 and loads the Menu scene. Run feeds
 * further commands to that same host in order. Output captures whatever a block prints. The small
 * helpers look objects up by name in the host's scene list. A test that needs a saved value when a
 * scene starts sets it and then calls host.Load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs and game time are process-wide: each test starts them fresh through a new Host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each part of the game played through the example's host as a player would, then the rules it rests on.</summary>
public class GameTests {
	/// <summary>
	/// Each Command ends by loading a pending scene, which sends Start to every new object, or by
	/// printing Show. So after a click that changes scene, the next command already sees the
	/// started scene.
	/// </summary>
	static Host Run(Host host, params string[] commands) {
		foreach (string command in commands) host.Command(command);
		return host;
	}

	/// <summary>
	/// A fresh host clears PlayerPrefs, so earlier tests leave no saved money, levels or bikes
	/// behind.
	/// </summary>
	static Host Play(params string[] commands) { return Run(new Host(), commands); }

	/// <summary>
	/// Console.Out is put back in the finally block, so a failing assertion or exception inside the
	/// action still leaves the console as it was. The captured text also holds the Show lines that
	/// each command prints.
	/// </summary>
	static string Output(Action action) {
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// Host.Active walks up the parent chain, so an object whose own activeSelf is true still
	/// counts as off when any ancestor is inactive. A name that is not in the list makes Find
	/// return null, and the test then fails with a NullReferenceException rather than reading
	/// false.
	/// </summary>
	static bool On(Host host, string name) { return Host.Active(host.Find(name)); }
	/// <summary>
	/// List.Find returns the first object with that name. The object must carry a Text component.
	/// </summary>
	static string Label(Host host, string name) { return host.Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// A key that was never set reads as 0.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	/// <summary>
	/// This is the transform that the rider's last LookAt call received.
	/// </summary>
	static string Facing(Host host) { return host.Find("rider").transform.facing.gameObject.name; }

	[Fact]
	public void MenuStartUnlocksLevelOneKeepsATargetOwnsBikeZeroAndShowsTheMainTab() {
		Host host = null;
		// The constructor runs inside Output, so the prints from the Menu scene's Start, such as
		// the banner and analytics lines, are captured.
		string output = Output(() => host = new Host());
		Assert.Equal(1, Pref("level"));
		Assert.InRange(Pref("gorev"), 1, 5);
		Assert.Equal(1, Pref("motor0"));
		Assert.True(On(host, "playbut"));
		Assert.False(On(host, "motoselect"));
		Assert.Equal("main menu", Label(host, "menuadiText"));
		Assert.Equal("500", Label(host, "moto1fiyattext"));
		Assert.Equal("Kaplan", Label(host, "moto5nameText"));
		Assert.Equal("on", Label(host, "sesacikkapali"));
		Assert.Equal("Button", Label(host, "controltext"));
		Assert.Contains("banner", output);
		Assert.Contains("analytics", output);
		// Setting gorev to 4 and reloading checks that an existing value survives a scene start
		// and is not drawn again.
		PlayerPrefs.SetInt("gorev", 4);
		host.Load("Menu");
		Assert.Equal(4, Pref("gorev"));
	}

	[Fact]
	public void TabsShowTheirPanelColourTitleAndMoney() {
		var host = Play("Button_selectMoto");
		var menu = (MenuManager)host.controller;
		Assert.True(On(host, "motoselect"));
		Assert.Equal(menu.aktif, host.Find("selectmotoImage").GetComponent<Image>().color);
		Assert.Equal(menu.pasif, host.Find("singleraceImage").GetComponent<Image>().color);
		Assert.Equal("$0", Label(host, "menuadiText"));
		Run(host, "Button_settings");
		Assert.True(On(host, "setting"));
		Assert.False(On(host, "objeler3d"));
		Assert.Equal("settings", Label(host, "menuadiText"));
		Run(host, "Button_socialNetwork");
		Assert.True(On(host, "socialnetwork"));
		Assert.False(On(host, "setting"));
		Assert.Equal("social networks", Label(host, "menuadiText"));
		Run(host, "Button_singleRace");
		Assert.True(On(host, "playbut"));
		Assert.Equal(menu.aktif, host.Find("singleraceImage").GetComponent<Image>().color);
	}

	[Fact]
	public void BrowsingShowsTheNextBikeLockedAndTheFirstOwned() {
		// Button_Sag shows menu 1 and its locked panel. Button_Sol back at 0 shows the owned panel
		// of bike 0, which the Menu start saved as motor0=1.
		var host = Play("Button_selectMoto", "Button_Sag");
		Assert.True(On(host, "motorlarSecimmenusu1"));
		Assert.False(On(host, "motorlarSecimmenusu0"));
		Assert.True(On(host, "motopasif1"));
		Run(host, "Button_Sol");
		Assert.True(On(host, "motoaktif0"));
		Assert.False(On(host, "motopasif0"));
	}

	[Fact]
	public void BrowsingStopsAtBothEnds() {
		var host = Play("Button_selectMoto", "Button_Sol");
		Assert.True(On(host, "motorlarSecimmenusu0"));
		// Starting at index 0, six presses would reach 6 if nothing stopped them. The test expects
		// browsing to stop at the last index, 4.
		Run(host, Enumerable.Repeat("Button_Sag", 6).ToArray());
		Assert.True(On(host, "motorlarSecimmenusu4"));
	}

	[Fact]
	public void BuyingABikePaysOwnsAndMakesItActiveAndTheStoreOpensAndCloses() {
		var host = new Host();
		PlayerPrefs.SetInt("para", 600);
		// 600 minus the 500 set as moto1fiyat leaves 100, and the owned key is motor1. The buy
		// button's number runs one ahead of the pref index.
		Run(host, "Button_selectMoto", "Button_Sag", "BUY_motor_2");
		Assert.Equal(100, Pref("para"));
		Assert.Equal(1, Pref("motor1"));
		Assert.Equal(1, Pref("aktifmotor"));
		Run(host, "StoreButon");
		Assert.True(On(host, "store"));
		Assert.False(On(host, "objeler3d"));
		Run(host, "StoreButon_BACK");
		Assert.False(On(host, "store"));
		Assert.True(On(host, "playbut"));
	}

	[Fact]
	public void BuyingWithTooLittleMoneyTakesNothingAndOpensTheStore() {
		var host = new Host();
		PlayerPrefs.SetInt("para", 999);
		// 999 is below the 1000 set as moto2fiyat, so the test expects no charge, motor2 still 0
		// and the store shown.
		Run(host, "BUY_motor_3");
		Assert.Equal(999, Pref("para"));
		Assert.Equal(0, Pref("motor2"));
		Assert.Equal(0, Pref("aktifmotor"));
		Assert.True(On(host, "store"));
	}

	[Fact]
	public void ChoosingTheActiveBikeSetsTheMaterialTexture() {
		// Command splits off "2", and Click parses it as the int argument of the button's method.
		var host = Play("Button_selectMoto", "Button_motorsec 2");
		var menu = (MenuManager)host.controller;
		Assert.Equal(2, Pref("aktifmotor"));
		Assert.Same(menu.mototex[2], menu.motomat.mainTexture);
		Assert.True(On(host, "playbut"));
	}

	[Fact]
	public void SoundTurnsOffAndOn() {
		var host = Play("Button_settings", "sesAcKapatButon");
		Assert.Equal("off", Label(host, "sesacikkapali"));
		Assert.Equal(0, AudioListener.volume);
		Run(host, "sesAcKapatButon");
		Assert.Equal("on", Label(host, "sesacikkapali"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void GraphicsStepsUp() {
		var host = Play("Button_settings", "graphic_DegisButon");
		Assert.Equal(1, Pref("g"));
		Assert.Equal("simple", Label(host, "graphictext"));
	}

	/// <summary>
	/// A saved 7, outside the steps the labels name, is expected to go back to 0 like 2 does.
	/// </summary>
	[Theory]
	[InlineData(1, 2, "good")]
	[InlineData(2, 0, "fast")]
	[InlineData(7, 0, "fast")]
	public void GraphicsCyclesBackToZero(int from, int to, string label) {
		var host = new Host();
		PlayerPrefs.SetInt("g", from);
		Run(host, "graphic_DegisButon");
		Assert.Equal(to, Pref("g"));
		Assert.Equal(label, Label(host, "graphictext"));
	}

	[Fact]
	public void ControlModeSwitchesBetweenButtonAndTilt() {
		var host = Play("control_DegisButon");
		Assert.Equal("Tilt", Label(host, "controltext"));
		Run(host, "control_DegisButon");
		Assert.Equal("Button", Label(host, "controltext"));
		Assert.Equal(0, Pref("c"));
	}

	[Fact]
	public void MissionModeShowsTheLevelsClosesThePanelsAndAPickLoadsTheRace() {
		var host = Play("playButon", "missionmod_buton");
		Assert.Equal(0, Pref("single"));
		Assert.True(On(host, "levelsecim"));
		Assert.False(On(host, "objeler3d"));
		Run(host, "levelsecimKapat", "bolumsecimKapat");
		Assert.False(On(host, "bolumsecim"));
		Assert.False(On(host, "levelsecim"));
		Assert.True(On(host, "objeler3d"));
		Run(host, "missionmod_buton", "levellerButon 1");
		Assert.Equal("Level", host.sceneName);
		Assert.Equal(1, Pref("bolum"));
	}

	[Fact]
	public void LevelButtonsAreOpenAndNumberedUpToTheSavedLevel() {
		var host = new Host();
		PlayerPrefs.SetInt("level", 3);
		host.Load("Menu");
		var menu = (MenuManager)host.controller;
		// The loop starts at 1, leaving leveller[0] unchecked. The Text is found on the ".Text"
		// child that Menu() adds under each level button, because the button itself has no Text
		// component.
		for (int i = 1; i < menu.leveller.Length; i++) {
			Assert.Equal(i <= 3, menu.leveller[i].GetComponent<Button>().enabled);
			Assert.Same(i <= 3 ? menu.aktifimage : menu.pasifimage, menu.leveller[i].GetComponent<Image>().sprite);
			Assert.Equal(i <= 3 ? "" + i : "", menu.leveller[i].GetComponentInChildren<Text>().text);
		}
	}

	[Fact]
	public void SingleRaceLoadsTheRaceWithoutAMissionTarget() {
		var host = Play("playButon", "singleplayermod_Buton");
		Assert.Equal("Level", host.sceneName);
		Assert.Equal(1, Pref("single"));
		Assert.False(On(host, "gorevmenusu"));
	}

	[Fact]
	public void SocialLinksOpenTheirAddresses() {
		string output = Output(() => Play("Button_socialNetwork", "moregamebuton", "facebook", "youtube", "twitter", "instagram"));
		foreach (string url in new[] { "market://search?q=pub:Example+Studio", "https://www.facebook.com/examplestudio/",
				"https://www.youtube.com/channel/YOUR_CHANNEL_ID", "https://twitter.com/examplestudio", "https://www.instagram.com/examplestudio/" })
			Assert.Contains("OpenURL: " + url, output);
	}

	[Fact]
	public void RaceStartSetsSoundShowsTheTargetUsesTheOutsideCameraAndSwapsTheStartAfter30Seconds() {
		// The sound setting made in the Menu is expected to carry into the race.
		var host = Play("sesAcKapatButon", "playButon", "missionmod_buton", "levellerButon 1");
		var race = (oyunkontrol)host.controller;
		Assert.Equal(0, AudioListener.volume);
		Assert.True(On(host, "gorevmenusu"));
		Assert.Equal("" + Pref("gorev"), Label(host, "gorevtext"));
		Assert.True(race.dis.enabled);
		Assert.False(race.ic.enabled);
		// 29.9 seconds is 1495 frames of 0.02, and the later 0.1 adds 5 frames, reaching 30
		// seconds. The 1e-4 slack in RunDueInvokes absorbs the drift from summing float frames.
		Run(host, "gorevmenusukapat_Buton", "wait 29.9");
		Assert.False(On(host, "gorevmenusu"));
		Assert.Equal(1, Pref("oyun"));
		Assert.True(On(host, "startobj"));
		Run(host, "wait 0.1");
		Assert.True(On(host, "finalobj"));
		Assert.False(On(host, "startobj"));
	}

	[Fact]
	public void RaceControlsSwitchCameraPauseResumeAndGoBackToTheMenu() {
		var host = Play("playButon", "singleplayermod_Buton", "cameradegis");
		var race = (oyunkontrol)host.controller;
		Assert.True(race.ic.enabled);
		Assert.False(race.dis.enabled);
		Run(host, "cameradegis", "pausebuton");
		Assert.True(race.dis.enabled);
		Assert.True(On(host, "pausemenu"));
		Assert.Equal(0, Time.timeScale);
		Run(host, "devambuton");
		Assert.False(On(host, "pausemenu"));
		Assert.Equal(1, Time.timeScale);
		Run(host, "menubuton");
		Assert.Equal("Menu", host.sceneName);
	}

	[Fact]
	public void RaceFinishPaysAndShowsTheResultWithAnInterstitialTwoSecondsLater() {
		// A place of 0 is first place, which postext shows as "1".
		var host = Play("playButon", "singleplayermod_Buton", "place 0", "oyunbitti");
		Assert.Equal(300, Pref("para"));
		Assert.Equal("300", Label(host, "paratext"));
		Assert.False(On(host, "kontrolcanvas"));
		Assert.False(On(host, "final"));
		// The result panel and the interstitial are expected during the 100 frames of "wait 2",
		// not at the finish click.
		string output = Output(() => Run(host, "wait 2"));
		Assert.True(On(host, "final"));
		Assert.Equal("1", Label(host, "postext"));
		Assert.Contains("interstitial", output);
	}

	/// <summary>
	/// The pay drops by 100 per place: 300, 200, 100, then 0.
	/// </summary>
	[Theory]
	[InlineData(1, 200)]
	[InlineData(2, 100)]
	[InlineData(3, 0)]
	public void SingleRacePaysByPlace(int place, int pay) {
		Play("playButon", "singleplayermod_Buton", "place " + place, "oyunbitti");
		Assert.Equal(pay, Pref("para"));
	}

	[Theory]
	[InlineData(4, 4, 5, 1, 240, 5, "completed")] // won on the highest level: place reward plus ten per level, next level
	[InlineData(1, 1, 5, 3, 60, 2, "completed")]
	[InlineData(3, 1, 2, 0, 310, 3, "completed")] // won on an older level: paid, nothing unlocked
	[InlineData(1, 1, 1, 2, 10, 1, "failed")] // lost: the level bonus alone
	public void MissionPaysAndUnlocksByResult(int level, int bolum, int gorev, int place, int pay, int levelAfter, string result) {
		var host = new Host();
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("gorev", gorev);
		// The bolum value is the level button that is clicked, and level is the highest saved
		// level.
		Run(host, "playButon", "missionmod_buton", "levellerButon " + bolum, "place " + place, "oyunbitti");
		Assert.Equal(pay, Pref("para"));
		Assert.Equal(levelAfter, Pref("level"));
		Assert.Equal(result, Label(host, "missiontext"));
		// When the level is unchanged, the saved gorev should stay as it was. After a level-up, a
		// new one in 1..5 is expected.
		if (levelAfter == level) Assert.Equal(gorev, Pref("gorev"));
		else Assert.InRange(Pref("gorev"), 1, 5);
	}

	[Fact]
	public void ResultPanelWaitsTwoSecondsOfGameTimeAndNotWhilePaused() {
		// While paused, Time.Step multiplies each frame by a timeScale of 0, so 5 seconds of
		// frames add no game time. After resuming, 95 frames fall short and 5 more reach the 2
		// seconds.
		var host = Play("playButon", "missionmod_buton", "levellerButon 1", "oyunbitti", "pausebuton", "wait 5");
		Assert.False(On(host, "missionfinal"));
		Run(host, "devambuton", "wait 1.9");
		Assert.False(On(host, "missionfinal"));
		Run(host, "wait 0.1");
		Assert.True(On(host, "missionfinal"));
	}

	[Fact]
	public void CheckpointSteersToTheNextTarget() {
		// The trigger sends OnTriggerEnter to the rider with a collider on a new object named
		// "iki". That object is not added to the scene list.
		var host = Play("playButon", "singleplayermod_Buton", "trigger iki", "wait 0.1");
		Assert.Equal("target3", Facing(host));
		var rider = host.Find("rider");
		// Moving the rider onto target3 and running one more frame of Update should turn it to
		// target4.
		rider.transform.position = rider.GetComponent<rbkitle>().target3.position;
		Run(host, "wait 0.1");
		Assert.Equal("target4", Facing(host));
	}

	[Fact]
	public void CheckpointsAdvanceTheTargetAndFinalStopsLookingAhead() {
		// Before any trigger, the first frame of Update is expected to face target2.
		var host = Play("playButon", "singleplayermod_Buton", "wait 0.1");
		Assert.Equal("target2", Facing(host));
		Run(host, "trigger Final", "wait 0.1");
		Assert.Equal("target", Facing(host));
		string[] names = { "bir", "iki", "uc", "dort", "bes", "alti", "yedi", "sekiz", "dokuz", "on", "onbir", "oniki", "onuc", "ondort", "onbes", "onalti", "onyedi", "onsekiz" };
		// Each checkpoint name, in order, is expected to turn the rider to target i+2: bir to
		// target2 through onsekiz to target19.
		for (int i = 0; i < names.Length; i++) {
			Run(host, "trigger " + names[i], "wait 0.1");
			Assert.Equal("target" + (i + 2), Facing(host));
		}
	}

	[Fact]
	public void RaceStartPicksANickname() {
		string output = Output(() => Play("playButon", "singleplayermod_Buton"));
		// The pick is random, so the test only matches one of the three names.
		Assert.Matches("Secilen (Tom|Emre|Jack)", output);
	}

	[Fact]
	public void RaceStartLinksTheTerrainGrid() {
		var host = Play("playButon", "singleplayermod_Buton");
		var middle = host.Find("T4").GetComponent<Terrain>();
		// T4 is the middle of the 3 by 3 grid, so it has a neighbour on every side.
		Assert.Equal(2000, middle.basemapDistance);
		Assert.Equal(new[] { "T3", "T1", "T5", "T7" }, new[] { middle.leftNeighbor, middle.topNeighbor, middle.rightNeighbor, middle.bottomNeighbor }.Select(t => t.gameObject.name));
	}

	[Theory]
	[InlineData(9)]
	[InlineData(10)]
	[InlineData(3)]
	public void TerrainGridLinksTheLargestSquareWithNoLinkPastAnEdge(int tiles) {
		// The grid is built outside any Host, and sending Start to the grid object runs
		// TerrainNeighbors on its own.
		var grid = new GameObject("grid");
		grid.AddComponent<TerrainNeighbors>();
		var t = Enumerable.Range(0, tiles).Select(i => {
			var tile = new GameObject("T" + i);
			tile.transform.parent = grid.transform;
			var terrain = tile.AddComponent<Terrain>();
			terrain.terrainData = new TerrainData { size = new Vector3(500, 100, 500) };
			return terrain;
		}).ToList();
		grid.SendMessage("Start");
		for (int i = 0; i < tiles; i++) {
			// For the counts tested here, only the first nine tiles are linked, as a 3 by 3
			// square. Three tiles get no links at all, and a tenth tile is left unlinked.
			bool linked = tiles >= 4 && i < 9;
			// For example, i=5 is row 1, column 2: its left is t[4], top t[2], bottom t[8], and it
			// has no right neighbour.
			int row = i / 3, column = i % 3;
			Assert.Same(linked && column > 0 ? t[i - 1] : null, t[i].leftNeighbor);
			Assert.Same(linked && row > 0 ? t[i - 3] : null, t[i].topNeighbor);
			Assert.Same(linked && column < 2 ? t[i + 1] : null, t[i].rightNeighbor);
			Assert.Same(linked && row < 2 ? t[i + 3] : null, t[i].bottomNeighbor);
		}
	}
}
