/*
 * xUnit tests that drive the game only through text commands passed to Example.Command ("click
 * Class Method [arg]", "enter Trigger Other", "key Name", "wait seconds") and then inspect scene
 * objects by name, PlayerPrefs, Application.loadedLevel, Time.timeScale and the console output.
 * The constructor resets PlayerPrefs and the billing flag, captures standard output, and then
 * starts the game, so each test begins on the main menu of a first run. Log checks use TakeLog to
 * look only at output from one span of commands.
 */
using System.IO;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so the constructor runs before each one.
/// PlayerPrefs, Billing.paidForTest and Console output are static and shared, which is why the
/// assembly attribute above runs the tests one at a time.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Holds everything written to the console since the constructor or the last TakeLog.
	/// </summary>
	StringWriter log = new StringWriter();

	public JobTests ()
	{
		// Prefs are cleared before Example.Start, so Start sees a first run. SetOut also comes
		// before Start, so the menu's opening output (banner, billing products) is captured.
		PlayerPrefs.DeleteAll();
		Billing.paidForTest = false;
		System.Console.SetOut(log);
		Example.Start();
	}

	static void Play (params string[] commands)
	{
		foreach (string command in commands)
			Example.Command(command);
	}

	/// <summary>
	/// Clearing the lock flag first lets any level, even 15, be chosen without winning the earlier
	/// ones.
	/// </summary>
	static void StartLevel (int level)
	{
		PlayerPrefs.SetInt("level" + level + "Locked", 0);
		Play("click MainMenuUIManager SelectLevelNextButtonPressed " + level);
	}

	/// <summary>
	/// A full bulldozer win. The 5.2-second wait covers the 5-second delay seen in
	/// Checkpoints_BulldozerLevel_PlayToAWin, where 4.9 s still shows scene 3 and 0.2 s more
	/// reaches scene 4.
	/// </summary>
	static void WinBulldozerLevel ()
	{
		Play("enter Checkpoint Body", "enter Lefter Trash", "enter TrashPushCheckpoint Lefter", "enter DropCheckpoint Trash1", "enter FinalCheckpoint Trash1", "wait 5.2");
	}

	static GameObject Find (string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>
	/// Find returning null makes GetComponent throw here, so a missing object fails the test with
	/// an exception rather than with an assertion.
	/// </summary>
	static T Get<T> (string name)
	{
		return Find(name).GetComponent<T>();
	}

	static string Text (string name)
	{
		return Get<UnityEngine.UI.Text>(name).text;
	}

	/// <summary>
	/// Returns the output and clears the buffer, so the next call sees only what was written after
	/// this one.
	/// </summary>
	string TakeLog ()
	{
		string taken = log.ToString();
		log.GetStringBuilder().Clear();
		return taken;
	}

	[Fact]
	public void Start_FirstRunLocksAndTimesLevels_LaterStartKeepsProgress ()
	{
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Get<AudioSource>("MusicManager").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("level1Locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("level15Locked"));
		Assert.Equal(70, PlayerPrefs.GetInt("level1Time"));
		Assert.Equal(210, PlayerPrefs.GetInt("level15Time"));
		// Start is run again without clearing prefs. Level 2 must stay unlocked, which shows that
		// the first-run defaults do not overwrite saved progress.
		PlayerPrefs.SetInt("level2Locked", 0);
		Example.Start();
		Assert.Equal(0, PlayerPrefs.GetInt("level2Locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("level3Locked"));
	}

	[Fact]
	public void MenuOpens_WithBannerIconAndBillingProducts ()
	{
		// No command has run yet, so this is the output of the constructor's Example.Start.
		string shown = TakeLog();
		Assert.NotNull(Find("MainMenu"));
		Assert.Contains("Ads: banner shown", shown);
		Assert.True(Get<CrossPromotion>("CrossPromotion").iconShown);
		Assert.Contains("BillingProduct removeads", shown);
	}

	[Fact]
	public void EscapeOnMainMenu_QuitPopupNoClosesYesQuits ()
	{
		Play("key Escape");
		Assert.NotNull(Find("QuitPopUp"));
		Play("click PopupManager ClosePopUpPressed");
		Assert.Null(Find("QuitPopUp"));
		Play("key Escape", "click PopupManager QuitYesPressed");
		Assert.True(Application.quit);
	}

	[Fact]
	public void EscapeOnLevelSelect_NoQuitPopup ()
	{
		Play("click MainMenuUIManager PlayPressed", "key Escape");
		Assert.Null(Find("QuitPopUp"));
	}

	[Fact]
	public void Play_ShowsLevelSelectWithLocks ()
	{
		TakeLog();
		Play("click MainMenuUIManager PlayPressed");
		Assert.Contains("SoundManager plays", TakeLog());
		Assert.Null(Find("MainMenu"));
		Assert.NotNull(Find("SelectLevel"));
		Assert.Null(Find("Lock1"));
		Assert.NotNull(Find("Lock2"));
		Assert.False(Get<CrossPromotion>("CrossPromotion").iconShown);
	}

	[Fact]
	public void LevelSelectBack_ShowsMainMenuIconAndInterstitial ()
	{
		Play("click MainMenuUIManager PlayPressed");
		TakeLog();
		Play("click MainMenuUIManager SelectLevelBackPressed");
		string shown = TakeLog();
		Assert.Contains("SoundManager plays", shown);
		Assert.Contains("Ads: interstitial shown", shown);
		Assert.NotNull(Find("MainMenu"));
		Assert.Null(Find("SelectLevel"));
		Assert.True(Get<CrossPromotion>("CrossPromotion").iconShown);
	}

	[Fact]
	public void ChooseLevel_LockedShowsSorry_OpenLoads ()
	{
		Play("click MainMenuUIManager PlayPressed");
		TakeLog();
		Play("click MainMenuUIManager SelectLevelNextButtonPressed 2");
		Assert.Equal("Sorry", Text("PopUpHeading"));
		Assert.Equal("Unlock this level by playing the previous levels first", Text("PopUpMessage"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Ads: interstitial shown", TakeLog());
		Play("click MainMenuUIManager SelectLevelNextButtonPressed 1");
		Assert.Equal(1, PlayerPrefs.GetInt("levelSelected"));
		Assert.Contains("Scene 2", TakeLog());
	}

	[Fact]
	public void MoreGamesRateUsPrivacy_SoundAndAdsManagerCall ()
	{
		TakeLog();
		Play("click MainMenuUIManager MoreGamesPressed", "click MainMenuUIManager RateUsPressed", "click MainMenuUIManager PrivacyClick");
		string shown = TakeLog();
		// Splitting on the marker gives one more piece than there are matches, so 4 pieces means
		// exactly three sounds, one per click.
		Assert.Equal(4, shown.Split("SoundManager plays").Length);
		Assert.Contains("Ads: more apps opened", shown);
		Assert.Contains("Ads: rate us opened", shown);
		Assert.Contains("Ads: privacy policy opened", shown);
	}

	[Theory]
	[InlineData("removeAdsClicked")]
	[InlineData("restorePurchaseClicked")]
	public void RemoveAds_UnpaidChangesNothing_PaidRemovesAds (string button)
	{
		// With paidForTest false, billing answers with a failed transaction (buy) or an empty list
		// (restore), so no popup appears and no key is saved.
		Play("click MainMenuUIManager " + button);
		Assert.Null(Find("PopUp"));
		Assert.False(PlayerPrefs.HasKey("inAppPurchased"));
		Billing.paidForTest = true;
		TakeLog();
		Play("click MainMenuUIManager " + button);
		Assert.Equal("Success", Text("PopUpHeading"));
		Assert.Equal("Removed Ads Successfully!", Text("PopUpMessage"));
		Assert.Contains("Ads: banner hidden", TakeLog());
		Assert.Equal(1, PlayerPrefs.GetInt("inAppPurchased"));
		// Once inAppPurchased is 1, AdsInappManager.ShowAd logs nothing, so going back from level
		// select shows no interstitial.
		Play("click MainMenuUIManager SelectLevelBackPressed");
		Assert.DoesNotContain("Ads: interstitial shown", TakeLog());
	}

	[Fact]
	public void Loading_RestoresTimeScaleAndOpensGame ()
	{
		StartLevel(1);
		Play("click ScriptManager PauseClicked", "click ScriptManager ReplayClicked");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LevelSetUp_BulldozerLevel ()
	{
		StartLevel(1);
		Transform bulldozer = Find("Bulldozer").transform;
		Assert.NotNull(Find("Level_1"));
		Assert.Null(Find("Level_2"));
		Assert.Null(Find("Truck"));
		Assert.Equal(Find("BulldozerSpawnPoint").transform.position, bulldozer.position);
		// The bulldozer takes the spawn point's position, and its yaw is expected to be 10
		// degrees.
		Assert.Equal(10, bulldozer.localEulerAngles.y);
		Assert.NotNull(Find("Arrow"));
		Assert.Same(bulldozer, Get<RCCCarCamera>("MainCamera").playerCar);
		Assert.Null(Find("TruckCameraButton"));
		Assert.False(Get<AudioSource>("MusicManager").isPlaying);
		// Level 1's 70-second limit shows as "01:09" right after setup. After a further 10 s,
		// Timer_CountsDownSavesTimeSpent_LosesBelowZero expects "00:59".
		Assert.Equal("01:09", Text("TimeRemaining"));
	}

	[Fact]
	public void LevelSetUp_BothVehicles_TruckEngineOff ()
	{
		StartLevel(7);
		Assert.Equal(Find("TruckSpawnPoint").transform.position, Find("Truck").transform.position);
		Assert.Equal(120, Find("Truck").transform.localEulerAngles.y);
		Assert.False(Get<RCCCarControllerV2>("Truck").engineRunning);
		Assert.Same(Find("Bulldozer").transform, Get<RCCCarCamera>("MainCamera").playerCar);
	}

	[Fact]
	public void Arrow_TurnsToFirstStandingCheckpoint ()
	{
		StartLevel(1);
		// The precision argument 3 compares the two values rounded to three decimal places.
		Assert.Equal(45, Find("Arrow").transform.localEulerAngles.y, 3);
		Play("enter Checkpoint Body");
		Assert.Equal(90, Find("Arrow").transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void Checkpoints_BulldozerLevel_PlayToAWin ()
	{
		StartLevel(1);
		Play("enter Checkpoint Body");
		Assert.Null(Find("Checkpoint"));
		Assert.NotNull(Find("TrashPushCheckpoint"));
		Play("enter Lefter Trash", "wait 1", "enter TrashPushCheckpoint Lefter");
		Assert.Equal("Push the trash to the highlighted zone", Text("TrashHelpText"));
		Assert.NotNull(Find("FinalCheckpoint"));
		Play("wait 3");
		Assert.Equal("", Text("TrashHelpText"));
		Play("enter DropCheckpoint Trash1", "wait 1");
		// Euler angles wrap into 0 to 360, so a small tilt below zero reads near 359. With
		// precision 0 the value must round to 359.
		Assert.Equal(359, Find("Lefter").transform.localEulerAngles.x, 0);
		Assert.Null(Find("Trash"));
		// After the final checkpoint, 4.9 s still leaves scene 3 loaded. Only past 5 s does scene
		// 4 load.
		Play("enter FinalCheckpoint Trash1", "wait 4.9");
		Assert.Equal(3, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void Checkpoints_TruckFinal_EngineOffAndWin ()
	{
		StartLevel(2);
		// The truck can finish the level on its own. Its engine is switched off at the final
		// checkpoint, and scene 4 follows after 5 s.
		Play("enter Checkpoint TruckBody", "enter FinalCheckpoint TruckBody");
		Assert.False(Get<RCCCarControllerV2>("Truck").engineRunning);
		Play("wait 5");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void Lift_TakesTrashRaisesAndRestartsEngine ()
	{
		StartLevel(1);
		Play("enter Lefter Trash", "wait 1");
		Assert.Same(Find("Lefter").transform, Find("Trash").transform.parent);
		// The x angle wraps, so a value of at most 345 means the lefter has tilted 15 degrees or
		// more below zero.
		Assert.True(Find("Lefter").transform.localEulerAngles.x <= 345);
		Assert.False(Get<RCCCarControllerV2>("Bulldozer").engineRunning);
		Play("wait 2.1");
		Assert.True(Get<RCCCarControllerV2>("Bulldozer").engineRunning);
	}

	[Fact]
	public void Timer_CountsDownSavesTimeSpent_LosesBelowZero ()
	{
		StartLevel(1);
		// After 10 s the display drops from 01:09 to 00:59, and timeSpentInGame holds 10 to within
		// rounding. After 64 s more (74 in all, beyond the 70-second limit), scene 3 is loaded.
		// Two more seconds lead to scene 5.
		Play("wait 10");
		Assert.Equal("00:59", Text("TimeRemaining"));
		Assert.Equal(10, PlayerPrefs.GetFloat("timeSpentInGame"), 0);
		Play("wait 64");
		Assert.Equal(3, Application.loadedLevel);
		Play("wait 2");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void Pause_StopsTime_Resume_MainMenu ()
	{
		StartLevel(1);
		TakeLog();
		Play("key Escape");
		Assert.NotNull(Find("PauseContainer"));
		Assert.Contains("Ads: interstitial shown", TakeLog());
		string time = Text("TimeRemaining");
		Play("wait 2");
		Assert.Equal(time, Text("TimeRemaining"));
		Play("click ScriptManager ResumeClicked");
		Assert.Null(Find("PauseContainer"));
		Assert.Equal(1, Time.timeScale);
		Play("key Escape", "click ScriptManager MainMenuClicked");
		Assert.True(Get<AudioSource>("MusicManager").isPlaying);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Ads: interstitial shown", TakeLog());
	}

	/// <summary>
	/// Clicking the button cycles the camera through (15, 8), (7, 15) and back to (10, 5), the
	/// RCCCarCamera field defaults.
	/// </summary>
	[Fact]
	public void CameraButton_CyclesThreeViews ()
	{
		StartLevel(1);
		RCCCarCamera camera = Get<RCCCarCamera>("MainCamera");
		Play("click ScriptManager BulldozerCameraClicked");
		Assert.Equal((15f, 8f), (camera.distance, camera.height));
		Play("click ScriptManager BulldozerCameraClicked");
		Assert.Equal((7f, 15f), (camera.distance, camera.height));
		Play("click ScriptManager BulldozerCameraClicked");
		Assert.Equal((10f, 5f), (camera.distance, camera.height));
	}

	[Fact]
	public void LevelCompleted_UnlocksNextLevel_NextMission ()
	{
		StartLevel(1);
		WinBulldozerLevel();
		// The win took the 5.2-second wait, and it shows as "5". The failed screen instead uses
		// the "N SEC" form.
		Assert.Equal("5", Text("TimeSpent"));
		Assert.Equal(0, PlayerPrefs.GetInt("level2Locked"));
		Assert.True(Get<AudioSource>("MusicManager").isPlaying);
		Assert.Contains("Ads: interstitial shown", TakeLog());
		Play("click LevelCompleted moreAppsClicked");
		// moreAppsClicked stays on the completed scene (4). nextMissionClicked then moves
		// levelSelected from 1 to 2 and loads Level_2.
		Assert.Equal(4, Application.loadedLevel);
		Play("click LevelCompleted nextMissionClicked");
		Assert.Equal(2, PlayerPrefs.GetInt("levelSelected"));
		Assert.NotNull(Find("Level_2"));
	}

	[Fact]
	public void NextMission_AfterLevel15_StaysOnLevel15 ()
	{
		// Level 15 is the last level, so the next mission repeats it rather than looking for a
		// Level_16.
		StartLevel(15);
		WinBulldozerLevel();
		Play("click LevelCompleted nextMissionClicked");
		Assert.NotNull(Find("Level_15"));
	}

	[Fact]
	public void LevelFailed_ShowsSeconds_MainMenu ()
	{
		StartLevel(1);
		// 76 s passes the 70-second limit plus the 2-second delay before scene 5. The failed
		// screen then reports "75 SEC" spent.
		Play("wait 76");
		Assert.Equal("75 SEC", Text("TimeSpent"));
		Assert.True(Get<AudioSource>("MusicManager").isPlaying);
		Assert.Contains("Ads: interstitial shown", TakeLog());
		Play("click LevelFailed mainMenuClicked");
		Assert.Equal(1, Application.loadedLevel);
	}
}
