// The start: does Unity's part. Builds scenes 0-5 in code as the engine stand-in loads them, runs the frames and reads the player's commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public static class Example
{
	/// <summary>
	/// Levels 2, 5, 9, 12 and 14 get no TrashPushCheckpoint, DropCheckpoint or trash, and every
	/// other level from 1 to 15 is built as a bulldozer level.
	/// </summary>
	static readonly int[] truckLevels = { 2, 5, 9, 12, 14 };

	/// <summary>
	/// Reads one command per line until input ends or Application.quit is set, for instance by
	/// QuitYesPressed. A failing command, such as a misspelt object name, prints its exception
	/// message and reading goes on.
	/// </summary>
	public static void Main ()
	{
		Start();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
	}

	/// <summary>
	/// The first frame builds scene 0 and the next runs Splash.Start, which asks for scene 1;
	/// frames go on until one loads nothing.
	/// </summary>
	public static void Start ()
	{
		Application.Boot(Build);
		Frame();
	}

	// One frame of 1/50 s, and one more after each scene it loads, so that the scene starts.
	static void Frame ()
	{
		while (Application.RunFrame(0.02f))
		{
		}
	}

	public static void Command (string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word[0])
		{
			case "click":
				// SendMessage reaches every behaviour on the object, but Find sees only active
				// objects, so naming an inactive one gives a NullReferenceException.
				GameObject.Find(word[1]).SendMessage(word[2], word.Length > 3 ? int.Parse(word[3]) : null);
				break;
			case "enter":
				GameObject.Find(word[1]).SendMessage("OnTriggerEnter", GameObject.Find(word[2]).GetComponent<Collider>());
				break;
			case "key":
				// The key lasts one frame: the Frame after the switch sees it, then RunFrame
				// clears it.
				Input.keyDown = Enum.Parse<KeyCode>(word[1]);
				break;
			case "wait":
				// For "wait 2", frames 1 to 99 run here and one more runs after the switch, giving
				// 100 frames of 0.02 s.
				for (int frame = 1; frame < float.Parse(word[1]) * 50; frame++)
					Frame();
				break;
			case "show":
				GameObject shown = GameObject.Find(word[1]) ?? GameObject.all.Find(o => o.name == word[1]);
				Text text = shown.GetComponent<Text>();
				Console.WriteLine("{0}: {1}{2} position {3} angles {4}", shown.name, shown.activeInHierarchy ? "active" : "inactive", text == null ? "" : ", text \"" + text.text + "\"", shown.transform.position, shown.transform.localEulerAngles);
				break;
			case "pref":
				// PlayerPrefs keeps ints as floats here, so GetFloat also prints level times and
				// lock flags.
				Console.WriteLine(word[1] + " = " + (PlayerPrefs.HasKey(word[1]) ? PlayerPrefs.GetFloat(word[1]).ToString() : "none"));
				break;
			default:
				Console.WriteLine("Commands: click OBJECT METHOD [INT], enter OBJECT OTHER, key Escape, wait SECONDS, show OBJECT, pref KEY");
				break;
		}
		// Every command ends with a frame, so any scene it asks for is loaded before the next
		// command.
		Frame();
	}

	/// <summary>
	/// RunFrame calls this after dropping every root object not marked by DontDestroyOnLoad, so
	/// scene 0's music and sound objects carry into later scenes.
	/// </summary>
	static void Build (int scene)
	{
		Console.WriteLine("Scene " + scene);
		if (scene == 0)
		{
			// Level n gets 60 + 10n seconds, so level 1 gets 70 and level 15 gets 210; Splash
			// reads all 15 entries.
			Add<Splash>("Splash").levelTimes = Enumerable.Range(1, 15).Select(level => 60 + 10 * level).ToArray();
			Add<AudioSource>("MusicManager").gameObject.AddComponent<MusicManager>();
			Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
			Add<AdsInappManager>("AdsInAppManager");
			Add<CrossPromotion>("CrossPromotion");
			Add<NPBinding>("NPBinding");
		}
		else if (scene == 1)
		{
			MainMenuUIManager menu = Add<MainMenuUIManager>("MainMenuUIManager");
			menu.mainMenu = Make("MainMenu");
			// Left inactive, so its Lock children are inactive in the hierarchy: show reaches
			// them, but click does not.
			menu.selectLevel = Make("SelectLevel", null, false);
			menu.locks = Enumerable.Range(1, 15).Select(level => Make("Lock" + level, menu.selectLevel)).ToArray();
			PopUpManager popUps = Add<PopUpManager>("PopupManager");
			popUps.popUp = Make("PopUp", popUps.gameObject, false);
			popUps.popUpHeadingText = Add<Text>("PopUpHeading", popUps.popUp);
			popUps.popUpMessageText = Add<Text>("PopUpMessage", popUps.popUp);
			popUps.quitPopUp = Make("QuitPopUp", popUps.gameObject, false);
		}
		else if (scene == 2)
			Add<Loading>("Loading");
		else if (scene == 3)
			BuildMainGame();
		else if (scene == 4)
			Add<LevelCompleted>("LevelCompleted").timeSpentText = Add<Text>("TimeSpent");
		else if (scene == 5)
			Add<LevelFailed>("LevelFailed").timeSpentText = Add<Text>("TimeSpent");
	}

	static void BuildMainGame ()
	{
		GameLogic logic = Add<GameLogic>("ScriptManager");
		MainGameUIManager ui = logic.gameObject.AddComponent<MainGameUIManager>();
		// Entry i is 20i degrees for the truck and 20i + 10 for the bulldozer, so entry 3 gives 60
		// and 70.
		logic.truckYAngle = Enumerable.Range(0, 15).Select(level => level * 20f).ToArray();
		logic.dozerYAngle = Enumerable.Range(0, 15).Select(level => level * 20f + 10).ToArray();

		// The levels before the vehicles: GameObject.Find("Trash") meets the level's trash before the lift's own.
		logic.levelsContainer = Make("Levels");
		for (int number = 1; number <= 15; number++)
		{
			GameObject level = Make("Level_" + number, logic.levelsContainer, false);
			// Levels sit 1000 units apart along x, so Level_3's children are measured from (3000,
			// 0, 0).
			level.transform.localPosition = new Vector3(number * 1000, 0, 0);
			Make("BulldozerSpawnPoint", level);
			Make("TruckSpawnPoint", level).transform.localPosition = new Vector3(-20, 0, 0);
			GameObject checkpoints = Make("Checkpoints", level);
			// Checkpoints are placed by their order under Checkpoints, with z at 50, 0 and -50 on
			// bulldozer levels and at 50 and 0 on truck levels; only the first starts active.
			bool bulldozerLevel = !truckLevels.Contains(number);
			Checkpoint("Checkpoint", checkpoints, true).isNormalCheckpoint = true;
			if (bulldozerLevel)
				Checkpoint("TrashPushCheckpoint", checkpoints, false).isTrashPushCheckpoint = true;
			Checkpoint("FinalCheckpoint", checkpoints, false).isFinalDropCheckpoint = true;
			if (bulldozerLevel)
			{
				// DropCheckpoint is the level's fourth child, after the two spawn points and
				// Checkpoints, so it stands at (50, 0, -100).
				Checkpoint("DropCheckpoint", level, true).isDropCheckpoint = true;
				Add<Collider>("Trash", level);
				Add<Collider>("Trash1", level);
			}
		}

		logic.bulldozer = Vehicle("Bulldozer", "Body");
		GameObject lefter = Make("Lefter", logic.bulldozer);
		lefter.AddComponent<Collider>();
		lefter.transform.localEulerAngles = new Vector3(359, 0, 0);
		BulldozerLogic lift = lefter.AddComponent<BulldozerLogic>();
		lift.bulldozer = logic.bulldozer;
		lift.trash = Make("Trash", lefter, false);
		logic.truck = Vehicle("Truck", "TruckBody");
		logic.truckTrash = Make("TruckTrash", logic.truck, false);
		logic.mainCamera = ui.mainCamera = Add<RCCCarCamera>("MainCamera").gameObject;

		ui.pauseContainer = Make("PauseContainer", null, false);
		ui.timeRemaining = Add<Text>("TimeRemaining");
		ui.trashHelpText = Add<Text>("TrashHelpText");
		ui.dozerCameraButton = Make("BulldozerCameraButton");
		ui.truckCameraButton = Make("TruckCameraButton");
	}

	/// <summary>
	/// Each vehicle starts as an inactive root with a body collider child and an inactive Arrow
	/// child whose Target is left unset.
	/// </summary>
	static GameObject Vehicle (string name, string body)
	{
		GameObject vehicle = Make(name, null, false);
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<RCCCarControllerV2>();
		Add<Collider>(body, vehicle);
		Add<LookAtTargetController>("Arrow", vehicle, false);
		return vehicle;
	}

	// The k-th child stands at (50, 0, 50 - 50k) in its parent: a level's checkpoints at 45, 90 and 135 degrees from its bulldozer spawn point.
	static CheckpointManager Checkpoint (string name, GameObject parent, bool active)
	{
		CheckpointManager checkpoint = Add<CheckpointManager>(name, parent, active);
		// childCount already includes this checkpoint, hence the -1, which gives the first child a
		// z of 50.
		checkpoint.transform.localPosition = new Vector3(50, 0, 50 - 50 * (parent.transform.childCount - 1));
		return checkpoint;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive(active);
		return made;
	}
}
