/*
 * Handles the main menu. The map buttons store the chosen map on GameRoot, then show a loading
 * label and hide other UI. The game scene itself loads only when OnLoadingLabelShown is called.
 * The other buttons open a URL, the leaderboard or ad screens.
 */
using UnityEngine;

public class MenuState : StateBase {

	public GameObject loadingLabel;
	public GameObject[] hideOnLoading;

    public override void EnterState ()
	{
		base.EnterState ();
		Debug.Log("MenuState > enter");
	}
	
	/// <summary>
	/// Despite its name, this method loads nothing; it only switches the UI to the loading view.
	/// </summary>
	private void LoadGame()
	{
		Debug.Log("MenuState > LoadGame()");
		loadingLabel.SetActive(true);
		
		foreach(GameObject obj in hideOnLoading)
		{
			obj.SetActive(false);
		}
	}
	
	public void OnLoadingLabelShown()
	{
		Debug.Log("MenuState > game level loading");
		Application.LoadLevel(Config.GameLevelIndex);
	}
	
	public void OnGoProPressed()
	{
		Debug.Log("MenuState > go pro pressed");
		Application.OpenURL (Config.ProVersionUrl);
	}
	
	public void OnHighscorePressed()
	{
		GameRoot.Leaderboard.ShowLeaderboardUI();
	}
	
	public void PlayDaytime()
	{
		// The map must be stored before loading, because GameState reads selectedMap in Awake.
		GameRoot.Game.SelectMap(GameManager.MapType.Daytime);
		LoadGame();
	}
	
	public void PlayNight()
	{
		GameRoot.Game.SelectMap(GameManager.MapType.Night);
		LoadGame();
	}
	
	public void OnTestAds()
	{
		GameRoot.Ads.ShowTestSuit();
	}
	
	public void OnMoreAds()
	{
		GameRoot.Ads.ShowMoreGames();
	}
}
