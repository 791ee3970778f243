// The scenes that Unity would load, built in code (Unity scenes are not written here), and the
// commands that play them: frames pass, messages go to objects as physics and clicks would send
// them, and the visible labels are printed.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Every scene name Start registers and load accepts. Build gives Garage and Equipment their
	/// own layouts and builds a level for every other name.
	/// </summary>
	public static readonly string[] names = { "Level1", "Level2", "Level3", "Level4", "Garage", "Equipment" };
	/// <summary>
	/// Start sets this once, and BuildLevel reads it each time it builds a level, so every level
	/// loaded later keeps the mode from the command line.
	/// </summary>
	public static Account.GameState mode;

	/// <summary>Loads Level1 in the given mode.</summary>
	public static void Start(Account.GameState gameMode)
	{
		// The mode is stored before the first load because building Level1 copies it into the new
		// Account.
		mode = gameMode;
		PlayerLoop.scenes = names;
		PlayerLoop.buildScene = Build;
		// The scene list and builder are in place before this load, the first call that can need
		// them.
		PlayerLoop.Load("Level1");
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public static string Run(string line)
	{
		// Runs of spaces count as one, so "  wait   2" gives the words wait and 2. An empty line
		// has no words and gets the command list.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 1 && words[0] == "show") return Show();
		if (words.Length != 2) return "commands: wait SECONDS, OBJECT MESSAGE, load SCENE, show\n";
		if (words[0] == "wait")
		{
			// The number is parsed with the invariant culture, so 0.5 means half a second in any
			// locale. Text that is not a number throws, and Main prints the message as an error
			// line.
			PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "load")
		{
			// Names match exactly, so level1 is refused with the list of scene names.
			if (Array.IndexOf(names, words[1]) < 0) return "scenes: " + string.Join(", ", names) + "\n";
			PlayerLoop.Load(words[1]);
		}
		else
		{
			// Find returns only an object active in its hierarchy, so a checkpoint still switched
			// off answers as no active object.
			GameObject target = GameObject.Find(words[0]);
			if (target == null) return "no active object " + words[0] + "\n";
			// What enters a trigger is the bike.
			GameObject bike = GameManager.instance != null ? GameManager.instance.Player : null;
			// The argument is null when there is no GameManager or player. If no behaviour on the
			// object has the method, SendMessage only logs a warning.
			target.SendMessage(words[1], bike != null ? bike.GetComponent<Collider>() : null);
		}
		return "";
	}

	/// <summary>Each visible label: a dfLabel when it and every control above it are visible.</summary>
	static string Show()
	{
		StringBuilder text = new StringBuilder();
		// FindObjectsOfType already skips labels on inactive objects. The loop below also drops
		// labels hidden by their own IsVisible or by any ancestor's.
		foreach (dfLabel label in Object.FindObjectsOfType(typeof(dfLabel)))
		{
			bool visible = true;
			for (Transform t = label.transform; t != null; t = t.parent)
			{
				dfControl control = t.GetComponent<dfControl>();
				// One hidden control up the chain hides the label: ObjectiveEntry0 stays unprinted
				// while the ObjectiveList panel above it is hidden, whatever its own flag says.
				visible &= control == null || control.IsVisible;
			}
			if (visible) text.Append(label.name + ": " + label.Text + "\n");
		}
		// UILabels have no visibility flag, so each one on an active object is printed, even with
		// empty text.
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
		{
			text.Append(label.name + ": " + label.text + "\n");
		}
		return text.ToString();
	}

	/// <summary>
	/// Level1 to Level4 all get the same level build; they differ only in the Name stored on
	/// LevelData.
	/// </summary>
	static void Build(string scene)
	{
		if (scene == "Equipment") BuildEquipment();
		// Garage is empty: the garage is not part of this code.
		else if (scene != "Garage") BuildLevel(scene);
	}

	/// <summary>
	/// The component's Awake runs inside AddComponent, before the caller sets any of its fields. A
	/// null parent leaves the object at the root.
	/// </summary>
	static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Labels start visible unless told otherwise, while Panel starts hidden.
	/// </summary>
	static dfLabel Label(string name, Transform parent, string text, bool visible = true)
	{
		dfLabel label = Add<dfLabel>(name, parent);
		label.Text = text;
		label.IsVisible = visible;
		return label;
	}

	static dfControl Panel(string name, Transform parent, bool visible = false)
	{
		dfControl panel = Add<dfControl>(name, parent);
		panel.IsVisible = visible;
		return panel;
	}

	static void BuildLevel(string scene)
	{
		GameObject bike = new GameObject("Bike");
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<Collider>();
		bike.AddComponent<BikeControl>();

		Account account = Add<Account>("Account");
		account.gameState = mode;
		// The only car sits at index 0, so a CurrentCar of zero selects it.
		account.Cars.Add(new Account.Car { Model = bike, StartPower = 200, PowerUpgrade = 2, TorqueUpgrade = 1, Nitro = 1, NitroUpgrade = 1, NitroBurnRate = 0.02f });
		account.PowerPerUpgrade = 10;
		account.TorquePerUpgrade = 5;
		account.NitroPerUpgrade = 0.5f;
		account.currentSession.Levels = new[] { 1, 2, 3, 4 };

		LevelManager levelManager = Add<LevelManager>("LevelManager");
		levelManager.Opponents.AddRange(new[] { "Danger Machine", "Rusty Spoke", "Wheelie Queen", "Mud Shark", "Flat Tire", "Night Rider", "Iron Goat", "Dust Devil", "Full Throttle" });

		Transform spawn = new GameObject("Spawn").transform;
		spawn.position = new Vector3(0, 0.5f, 0);
		LevelData level = Add<LevelData>("Level");
		level.Name = scene;
		level.spawn = spawn;
		level.PointsForFirstPlace = 2000;
		level.PointsPerPlacement = 200;
		level.TimeForFirstPlace = 60;
		level.TimePerPlacement = 15;
		level.TimePerDifficulty = 20;

		CarCameras camera = Add<CarCameras>("Camera");
		GameManager game = Add<GameManager>("GameManager");
		game.objectiveCamera = camera;
		game.spawnPosition = spawn;
		Add<ScoreManager>("ScoreManager");
		dfLabel loading = Label("LoadingScreen", null, "Loading...", false);
		// The label serves as its own LoadingScreen's panel, so showing the loading screen reveals
		// Loading.... Awake has already set LoadingScreen.Instance.
		loading.gameObject.AddComponent<LoadingScreen>().panel = loading;

		BuildInterface();
		BuildCourse(level);
	}

	static void BuildInterface()
	{
		InterfaceManager ui = Add<InterfaceManager>("UI");
		Transform root = ui.transform;
		ui.Interface = Panel("Interface", root, true);
		ui.Timer = Label("Timer", root, "");
		ui.NitroBar = Add<dfProgressBar>("NitroBar", root);
		ui.ObjectiveList = Panel("ObjectiveList", root);
		// Five entries, one for each objective BuildCourse adds: coin, crate, jump, shed and
		// checkpoints.
		for (int i = 0; i < 5; i++) ui.ObjectiveEntries.Add(Label("ObjectiveEntry" + i, ui.ObjectiveList.transform, ""));
		ui.ObjectiveWindow = Panel("ObjectiveWindow", root);
		ui.ObjectiveDescription = Label("ObjectiveDescription", ui.ObjectiveWindow.transform, "");
		ui.TimesUpText = Label("TimesUpText", root, "Time's up!", false);
		ui.LevelUnlockedText = Label("LevelUnlockedText", root, "Level unlocked!", false);

		ui.EndScores = Panel("EndScores", root);
		Transform endScores = ui.EndScores.transform;
		ui.Header = Label("Header", endScores, "");
		ui.ScoreSelection = Panel("ScoreSelection", endScores);
		for (int i = 0; i < 10; i++)
		{
			dfLabel row = Label("EndScoreEntry" + i, endScores, "", false);
			// Rows stack 30 units apart, from y 0 for row 0 down to y -270 for row 9. Each row
			// starts hidden, and its Name child prints only once the row shows.
			row.Position = new Vector3(0, -30 * i, 0);
			Label("EndScoreEntry" + i + "Name", row.transform, "");
			ui.EndScoreEntries.Add(row);
		}
		ui.NextScoreButton = Label("NextScoreButton", endScores, "Next", false);
		ui.EndCareerButton = Label("EndCareerButton", endScores, "End career", false);

		ui.ChampionshipEndScores = Panel("ChampionshipEndScores", root);
		ui.PlayerScore = Label("PlayerScore", ui.ChampionshipEndScores.transform, "Player");
		Label("PlayerScoreTime", ui.PlayerScore.transform, "", false);
		ui.OpponentScore = Label("OpponentScore", ui.ChampionshipEndScores.transform, "");
		Label("OpponentScoreTime", ui.OpponentScore.transform, "", false);

		ui.ChampionshipLadderScores = Panel("ChampionshipLadderScores", root);
		Transform ladder = ui.ChampionshipLadderScores.transform;
		ui.Round2 = Panel("Round2", ladder);
		ui.Round3 = Panel("Round3", ladder);
		// Entries 0 to 7 sit straight under the ladder, 8 to 11 under Round2, and 12 and 13 under
		// Round3, so hiding a round panel hides its entries.
		for (int i = 0; i < 14; i++) ui.LadderEntries.Add(Label("LadderEntry" + i, i < 8 ? ladder : i < 12 ? ui.Round2.transform : ui.Round3.transform, ""));
		ui.NextLadderButton = Label("NextLadderButton", ladder, "Continue", false);

		ui.EndScreen = Panel("EndScreen", root);
		Transform endScreen = ui.EndScreen.transform;
		ui.EndHeader = Label("EndHeader", endScreen, "");
		ui.WinnerLabel = Label("WinnerLabel", endScreen, "");
		ui.RewardLabel = Label("RewardLabel", endScreen, "");
		ui.RetryButton = Label("RetryButton", endScreen, "Retry", false);
	}

	/// <summary>
	/// The index is the count before the add, so the first objective gets 0. The ID joins the level
	/// and object names, for example Level1Coin, which is the PlayerPrefs key LevelData checks for
	/// an earlier completion.
	/// </summary>
	static T Objective<T>(LevelData level, string name, string description) where T : ObjectiveItem, new()
	{
		T item = Add<T>(name);
		item.ObjectiveIndex = level.Objectives.Count;
		item.ObjectiveID = level.Name + name;
		level.Objectives.Add(new LevelData.Objective { Description = description, Item = item });
		return item;
	}

	static void BuildCourse(LevelData level)
	{
		Objective<Collectible>(level, "Coin", "Collect the coin");
		Destructible crate = Objective<Destructible>(level, "Crate", "Smash the crate");
		crate.sound = crate.gameObject.AddComponent<AudioSource>();

		// Both ramp triggers point at this Stunt, and RampTop is marked as the extra part.
		Stunt jump = Objective<Stuntable>(level, "Jump", "Jump the ramp").gameObject.AddComponent<Stunt>();
		jump.Points = 3;
		jump.extraPoints = 2;
		jump.Cooldown = 10;
		Add<StuntTrigger>("Ramp").thisStunt = jump;
		StuntTrigger rampTop = Add<StuntTrigger>("RampTop");
		rampTop.thisStunt = jump;
		rampTop.isExtra = true;

		// Construction's trigger calls GameManager's SpecialDestruction, then Destruct on this
		// Destructible.
		Objective<Destructible>(level, "Shed", "Bring down the shed").gameObject.AddComponent<Construction>();

		// The chain is built from its end, each gate off until the one before it is passed.
		Checkpoint next = null;
		for (int i = 3; i > 0; i--)
		{
			Checkpoint checkpoint = Add<Checkpoint>("Checkpoint" + i);
			// Counting down, Checkpoint3 gets a null next, 2 points to 3 and 1 points to 2. After
			// the loop, next is Checkpoint1, the start of the chain.
			checkpoint.next = next;
			checkpoint.TimeEarned = 10;
			// All three share the index the checkpoint objective is about to take, here 4, and one
			// ID such as Level1Checkpoints.
			checkpoint.ObjectiveIndex = level.Objectives.Count;
			checkpoint.ObjectiveID = level.Name + "Checkpoints";
			// LevelData activates the first gate only outside career mode.
			checkpoint.gameObject.SetActive(false);
			next = checkpoint;
		}
		level.checkPointObject = next;
		// This objective has no Item, so LevelData's saved-completion check skips it.
		level.Objectives.Add(new LevelData.Objective { Description = "Pass the checkpoints" });

		Add<Death>("Water");
		MeshFilter wreck = Add<MeshFilter>("Wreck");
		wreck.mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) } };
		// Added after the mesh is set, because Awake, run inside AddComponent, copies the
		// triangle's three vertices for later restoring.
		level.Deformables.Add(wreck.gameObject.AddComponent<DeformableCar>());
	}

	static void BuildEquipment()
	{
		InvDatabase database = Add<InvDatabase>("Items");
		// An item's ID is its index in this list: Sword 0, Buckler 1, Helmet 2, Axe 3.
		database.items.Add(new InvBaseItem { name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
		database.items.Add(new InvBaseItem { name = "Buckler", slot = InvBaseItem.Slot.Shield, minItemLevel = 2, maxItemLevel = 8 });
		database.items.Add(new InvBaseItem { name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 5, maxItemLevel = 5 });
		database.items.Add(new InvBaseItem { name = "Axe", slot = InvBaseItem.Slot.Weapon, minItemLevel = 3, maxItemLevel = 12 });

		InvEquipment hero = Add<InvEquipment>("Hero");
		// Item 9 does not exist.
		hero.gameObject.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 9 };
		Add<EquipRandomItem>("RandomButton").equipment = hero;

		foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head })
		{
			// Objects are named from the enum, as WeaponSlot, ShieldSlot and HeadSlot, so commands
			// can reach them by name. Body gets no view.
			UIEquipmentSlot slotView = Add<UIEquipmentSlot>(slot + "Slot");
			slotView.equipment = hero;
			slotView.slot = slot;
			// Each frame, the slot's Update writes the item's name into this label, or an empty
			// string when the slot is empty.
			slotView.label = slotView.gameObject.AddComponent<UILabel>();
		}
		UIEquipmentSlot empty = Add<UIEquipmentSlot>("EmptySlot");
		empty.slot = InvBaseItem.Slot.Weapon;
		empty.label = empty.gameObject.AddComponent<UILabel>();
	}
}
