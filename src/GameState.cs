/*
 * Sets up and runs one play session. On Awake it picks the map, which is the one selected on
 * GameRoot or defaultMapType when no GameRoot exists. It turns on that map's objects, lighting and
 * music, then spawns the player and points the joystick and camera at it. EnterState hands the
 * player to GameRoot, starts the game and subscribes handlers that spawn hit effects, show
 * achievement progress and open the end popup; OnDisable removes them. Read-only properties expose
 * score, high score and a formatted countdown for the UI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameState : StateBase {

	public Transform spawnPoint;
	public GameObject playerPrefab;

	public EasyJoystick joystick;
	public GoatCamera goatCamera;

	public EffectBinding[] effects;
	
	public UILabel achievementLabel;

	public GameObject endGamePopup;

	public GameObject player {
		get;
		private set;
	}

	public static GameObject waterVolume {
		get;
		private set;
	}

	public MapSpecficElements[] mapSetup;
	public GameManager.MapType defaultMapType;

	void Awake()
	{
		// Static, so other scripts can read it without a GameState reference; it is reassigned
		// whenever a GameState wakes.
		waterVolume = GameObject.FindGameObjectWithTag(Config.WaterTag);

		// The fallback to defaultMapType applies when the scene is started without a GameRoot.
		GameManager.MapType mapType = defaultMapType;
		if(GameRoot.instance != null)
		{
			mapType = GameRoot.Game.selectedMap;
		}		
		ApplyMapSetup(mapType);

		// The player is created here in Awake because EnterState later passes it to
		// GameRoot.SetPlayer.
		InstantiatePlayer(playerPrefab);
		
		// ApplyMapSetup already started the music, so it is stopped again when there is no
		// GameRoot, when music is off, or in the editor.
		if(GameRoot.instance == null)
		{
			GetComponent<AudioSource>().Stop();
		}
		else if(!GameRoot.Sound.isMusicEnabled || Application.isEditor)
		{
			GetComponent<AudioSource>().Stop();
		}
	}
	
	private void ApplyMapSetup(GameManager.MapType mapType)
	{
		// The first entry whose mapType matches wins. If none matches, nothing is activated and
		// the render settings and music stay unchanged.
		foreach(MapSpecficElements element in mapSetup)
		{
			if(element.mapType == mapType)
			{
				foreach(GameObject obj in element.elements)
				{
					obj.SetActive(true);
				}

				RenderSettings.skybox = element.skyBoxMaterial;
				RenderSettings.ambientLight = element.ambientLight;
				RenderSettings.fogColor = element.fogColor;

				GetComponent<AudioSource>().clip = element.music;
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
				
				break;
			}
		}
	}
	
	private void InstantiatePlayer(GameObject prefab)
	{
		player = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation) as GameObject;
		// The player is activated explicitly, so a prefab saved as inactive still appears.
		player.SetActive(true);
		
		joystick.XAxisTransform = player.transform;
		joystick.YAxisTransform = player.transform;
		
		goatCamera.target = player.transform;
	}
	
	public override void EnterState ()
	{
		base.EnterState ();
		
		GameRoot.SetPlayer(player);
		GameRoot.Game.StartGame();
		
		// Each EnterState adds one subscription per event; they are removed only in OnDisable.
		GameRoot.Game.onHitScoringObject += HandleonHitScoringObject;
		GameRoot.Game.onGameEnd += HandleonGameEnd;
		
		GameRoot.Game.onAchievementChange += HandleonAchievementChange;
		GameRoot.Game.onAchievementComplete += HandleonAchievementComplete;
		
		GameRoot.Ads.ShowMissionStartAds();
	}
	
	void HandleonHitScoringObject (ScoringObject objectRef, int score)
	{	
		// Only the first binding for the object's type is used. The offset is rotated by the
		// object's rotation: with a 90° yaw, an offset of (1,0,0) becomes (0,0,-1).
		foreach(EffectBinding effectBinding in effects)
		{
			if(effectBinding.objectType == objectRef.objectType)
			{
				GameObject effect = Instantiate(effectBinding.effect, objectRef.transform.position, objectRef.transform.rotation) as GameObject;
				effect.transform.position += (objectRef.transform.rotation*objectRef.effectOffset);
				Debug.Log("GameState > add effect: " + effect.name + " at " + effect.transform.position);
				break;
			}
		}
	}
	
	void HandleonAchievementComplete (Achievement achievement)
	{
		achievementLabel.text = string.Format("{0} Complete!", achievement.displayName);
		achievementLabel.gameObject.SetActive(true);
		achievementLabel.GetComponent<DisableAfterTimeout>().Reset();
	}
	
	void HandleonAchievementChange (Achievement achievement)
	{
		// For example, progress 3 and count 10 on "Jump" gives "Jump: 3/10". The label must carry
		// a DisableAfterTimeout component, or the Reset call fails.
		achievementLabel.text = string.Format("{0}: {1}/{2}", achievement.displayName, achievement.progress, achievement.count);
		achievementLabel.gameObject.SetActive(true);
		achievementLabel.GetComponent<DisableAfterTimeout>().Reset();
	}
	
	void HandleonGameEnd (int finalScore)
	{
		Debug.Log("GameState > game ended");
		
		GameRoot.Ads.ShowMissionEndAds(null);
		
		endGamePopup.SetActive(true);
	}
	
	void OnDisable()
	{
		// The check is needed because, without a GameRoot, StateBase never enters this state.
		if(GameRoot.instance != null)
		{
			GameRoot.Game.onHitScoringObject -= HandleonHitScoringObject;
			GameRoot.Game.onGameEnd -= HandleonGameEnd;
			
			GameRoot.Game.onAchievementChange -= HandleonAchievementChange;
			GameRoot.Game.onAchievementComplete -= HandleonAchievementComplete;
		}
	}
	
	public void OnRestartLevel()
	{
		SceneManager.LoadScene(Config.GameLevelIndex);
	}
	
	public void OnReturnToMenu()
	{
		SceneManager.LoadScene(Config.MenuLevelIndex);
	}

	public int highScore {
		get {
			// Returns 0 when no high score has been stored.
			return PlayerPrefsExt.GetInt(PlayerPrefsExt.PrefKeys.Highscore, 0);
		}
	}

	public int score {
		get {
			return GameRoot.Game.score;
		}
		set {
		}
	}

	public string timeLeft {
		get {
			// For example, 125.7 seconds gives minutes 2 and seconds floor(5.7) = 5, shown as
			// "02:05".
			float secondsLeft = GameRoot.Game.timeLeft;
			int minutes = Mathf.FloorToInt(secondsLeft/60.0f);
			int seconds = Mathf.FloorToInt(secondsLeft - minutes*60.0f);

			return minutes.ToString("D2") + ":" + seconds.ToString("D2");
		}
		set {
		}
	}

	public void AddParticle()
	{

	}
	
	[System.Serializable]
	public class AchievementBinding
	{
		public Achievement.AchievementType type;
		public GameObject visuals;
	}
	
	[System.Serializable]
	public class EffectBinding
	{
		public ScoringObjectType objectType;
		public GameObject effect;
	}
	
	[System.Serializable]
	public class MapSpecficElements
	{
		public GameManager.MapType mapType;
		public GameObject[] elements;
		public Material skyBoxMaterial;
		public Color fogColor;
		public Color ambientLight;
		public AudioClip music;
	}
}
