using UnityEngine;

/// <summary>
/// The build's three scenes as a scene file would hold them: 0 root, 1 menu, 2 game. Art is a
/// placeholder with a name alone.
/// </summary>
public static class Scenes {
	static readonly PhysicMaterial wood = Art<PhysicMaterial>("Wood");

	public static void Register(bool useDummyAds) {
		Engine.Scenes[0] = () => Root(useDummyAds);
		Engine.Scenes[Config.MenuLevelIndex] = Menu;
		Engine.Scenes[Config.GameLevelIndex] = Game;
	}

	//-------------------------------------------------
	static void Root(bool useDummyAds) {
		GameObject root = new GameObject("GameRoot");
		root.AddComponent<GameRoot>();
		GameManager game = root.AddComponent<GameManager>();
		root.AddComponent<AdsManager>().useDummy = useDummyAds;
		SoundManager sound = root.AddComponent<SoundManager>();
		root.AddComponent<LeaderboardManager>();
		game.achievements = new[] {
			AddAchievement(root, "Crate Crusher", Achievement.AchievementType.Crate, 3, PlayerPrefsExt.PrefKeys.Achievement0, ScoringObjectType.Crate),
			AddAchievement(root, "Beach Comber", Achievement.AchievementType.Seashell, 2, PlayerPrefsExt.PrefKeys.Achievement1, ScoringObjectType.Seashell, ScoringObjectType.Palm),
			AddAchievement(root, "Bottle Hunter", Achievement.AchievementType.Bottle, 5, PlayerPrefsExt.PrefKeys.Achievement2, ScoringObjectType.Bottle),
		};
		sound.soundBinding = new[] { new SoundManager.MaterialSound { material = wood, sound = Art<AudioClip>("WoodKnock") } };
		sound.defaultCollisionSound = Art<AudioClip>("Thud");

		GameObject hud = new GameObject("DebugHUD");
		hud.AddComponent<UIRoot>();
		hud.AddComponent<DebugHUD>();
		Label("DebugText", string.Empty).transform.parent = hud.transform;
	}

	static Achievement AddAchievement(GameObject root, string name, Achievement.AchievementType type, int count, PlayerPrefsExt.PrefKeys pref, params ScoringObjectType[] counted) {
		GameObject obj = new GameObject(name);
		obj.transform.parent = root.transform;
		Achievement a = obj.AddComponent<Achievement>();
		a.displayName = name;
		a.type = type;
		a.count = count;
		a.linkedPrefKey = pref;
		a.scoringObjects = counted;
		a.iOSIDFree = "free." + type;
		a.iOSIDPro = "pro." + type;
		return a;
	}

	//-------------------------------------------------
	static void Menu() {
		MenuState menu = new GameObject("Menu").AddComponent<MenuState>();
		menu.stateType = StateEnum.Menu;
		menu.loadingLabel = Label("Loading", "Loading...");
		menu.loadingLabel.SetActive(false);

		GameObject night = Label("Night", "Night");
		night.AddComponent<UIButton>();
		UnlockByPref unlock = night.AddComponent<UnlockByPref>();
		unlock.prefKey = PlayerPrefsExt.PrefKeys.Highscore;
		unlock.minUnlockValue = 50;
		GameObject locked = Label("NightLocked", "Locked");
		locked.transform.parent = night.transform;
		unlock.showWhenLocked = new[] { locked };
		unlock.showWhenUnlocked = new GameObject[0];

		BindPrefInt best = Label("BestScore", "Best: {0}").AddComponent<BindPrefInt>();
		best.bindedKey = PlayerPrefsExt.PrefKeys.Highscore;
		best.textFormat = string.Empty;

		GameObject goPro = Label("GoPro", "Go Pro");
		goPro.AddComponent<HideInPro>();
		Label("ProThanks", "Thanks for going Pro").AddComponent<HideInFree>();
		Label("RateOnPlay", "Rate us on Google Play").AddComponent<PlatformSpecific>().platform = RuntimePlatform.Android;
		menu.hideOnLoading = new[] { Label("Daytime", "Daytime"), night, goPro };
	}

	//-------------------------------------------------
	static void Game() {
		GameObject level = new GameObject("Game");
		level.AddComponent<AudioSource>();
		GameState state = level.AddComponent<GameState>();
		state.stateType = StateEnum.Game;
		state.mapSetup = new[] {
			Map(GameManager.MapType.Daytime, "Beach", new Color(0.8f, 0.9f, 1f), new Color(1f, 1f, 0.9f)),
			Map(GameManager.MapType.Night, "Torches", new Color(0.05f, 0.05f, 0.2f), new Color(0.2f, 0.2f, 0.4f)),
		};

		state.spawnPoint = new GameObject("SpawnPoint").transform;
		state.spawnPoint.position = new Vector3(0f, 1f, 0f);
		GameObject goat = Inactive("Goat");
		goat.tag = Config.PlayerTag;
		goat.AddComponent<AudioSource>();
		goat.AddComponent<PlayerBeeMee>().sounds = new[] { Art<AudioClip>("Baa"), Art<AudioClip>("Meh") };
		state.playerPrefab = goat;
		state.joystick = new GameObject("Joystick").AddComponent<EasyJoystick>();
		state.goatCamera = new GameObject("Camera").AddComponent<GoatCamera>();
		state.goatCamera.transform.position = new Vector3(0f, 4f, -8f);

		state.achievementLabel = Inactive("AchievementLabel").AddComponent<UILabel>();
		state.achievementLabel.gameObject.AddComponent<DisableAfterTimeout>().timeout = 3f;
		state.endGamePopup = Label("EndPopup", "Time's up! Restart or Menu?");
		state.endGamePopup.SetActive(false);
		state.effects = new[] { new GameState.EffectBinding { objectType = ScoringObjectType.Crate, effect = Inactive("Splinters") } };

		new GameObject("Sea").tag = Config.WaterTag;
		Scoring("Crate1", ScoringObjectType.Crate, new Vector3(2f, 0f, 5f), 0f).AddComponent<Collider>().sharedMaterial = wood;
		Scoring("Crate2", ScoringObjectType.Crate, new Vector3(-2f, 0f, 5f), 90f).AddComponent<Collider>().sharedMaterial = wood;
		Scoring("Crate3", ScoringObjectType.Crate, new Vector3(0f, 0f, 9f), 180f).AddComponent<Collider>().sharedMaterial = wood;
		Scoring("Palm", ScoringObjectType.Palm, new Vector3(6f, 0f, 2f), 0f).AddComponent<Collider>();
		Scoring("Seashell", ScoringObjectType.Seashell, new Vector3(-6f, 0f, 2f), 0f).AddComponent<Collider>();
		Scoring("Bottle", ScoringObjectType.Bottle, new Vector3(3f, 0f, -4f), 0f).AddComponent<Collider>();
		GameObjectRotator windmill = new GameObject("Windmill").AddComponent<GameObjectRotator>();
		windmill.speed = 45f;
	}

	static GameState.MapSpecficElements Map(GameManager.MapType type, string element, Color fog, Color ambient) {
		return new GameState.MapSpecficElements {
			mapType = type, elements = new[] { Inactive(element) }, skyBoxMaterial = Art<Material>(type + "Sky"),
			fogColor = fog, ambientLight = ambient, music = Art<AudioClip>(type + "Music"),
		};
	}

	static GameObject Scoring(string name, ScoringObjectType type, Vector3 position, float turn) {
		GameObject obj = new GameObject(name);
		obj.transform.position = position;
		obj.transform.rotation = Quaternion.AngleAxis(turn, new Vector3(0f, 1f, 0f));
		ScoringObject scoring = obj.AddComponent<ScoringObject>();
		scoring.objectType = type;
		scoring.effectOffset = new Vector3(0f, 1f, 1f);
		return obj;
	}

	//-------------------------------------------------
	static GameObject Label(string name, string text) {
		GameObject obj = new GameObject(name);
		obj.AddComponent<UILabel>().text = text;
		return obj;
	}

	static GameObject Inactive(string name) {
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		return obj;
	}

	static T Art<T>(string name) where T : Object, new() {
		return new T { name = name };
	}
}
