using UnityEngine;

/// <summary>
/// Shared gameplay, audio, physics and store constants read directly by other classes; changing a
/// value changes every place that uses it.
/// </summary>
public class Config {
	#region SNAP ATPMaster C# Constants: Configuration
	// scene names
	public const int MenuLevelIndex = 1;
	/// <summary>
	/// These are build-settings scene indices, so they must follow the scene order in the build
	/// list.
	/// </summary>
	public const int GameLevelIndex = 2;

	// tags
	public const string PlayerTag = "Player";
	public const string WaterTag = "WaterVolume";
	
	// sound effects
	public const float MinCollisionPowerForSound = 0.001f;	// minimal collision power required to trigger collision sound
	/// <summary>
	/// Kept below the sound threshold, so a hit can score without being loud enough to play a
	/// sound.
	/// </summary>
	public const float MinCollisionPowerForScore = 0.0001f;	//minimal collision power required to trigger score
	public const float MinCollisionPowerForNonPlayerObject = 0.5f;	// minimal collision power required for non player objects to hit
	public const float MaxCollisionRadius = 40;	// maximum range on which collision sound will play
	/// <summary>
	/// Caps collision sounds per frame; extra impacts in the same frame stay silent.
	/// </summary>
	public const int MaxSoundsPerFrame = 2;	// limit colision sounds to avoid sound spam
	
    // ragdoll
	public const float RagdollPushPower = 50;	// ragdoll push power
	public const float RagdollOffTheGroundPower = 50;	// how much to push goat off the ground

	// water  
	public const float WaterLevel = 2.1f;	// height of water level
	public const float WaterDrag = 1f;	// drag for heavy objects while in water
	public const float WaterAngularDrag = 1.5f;	// angular drag for heavy objects while in water

	// health mechanics
	public const int PlayerHealthAmount = 100;	// amount of health the player has
	public const int ZombieDamage = 10;	// damage guy will get from direct zombie hit
	public const int ExplosionDamage = 20;	// damage guy will get from explosion
	public const int CarDamage = 15;	// damage from being hit by a car
	public const int SpiderDamage = 5;	// damage from being hit by a spider
	public const float PlayerHitPower = 50; // power with which the player will get hit by impacts

	// ATPM additional identifiers
	public const string IAP_Rocket = "com.renvoro.goat.commando.rocket";
	/// <summary>
	/// Store product identifiers must match the entries registered with the store exactly.
	/// </summary>
	public const string IAP_Homing = "com.renvoro.goat.commando.homing";
	public const string IAP_Unlim = "com.renvoro.goat.commando.unlimited";
	public const string IAP_Map2 = "com.renvoro.goat.commando.map2";
	
	// ATPM urls
	public const string ProVersionUrl = "http://google.com";

	// ATPM gameplay
	public const float GameplayTimer = 180f;

	// social
	public const string LeaderboardIOSID = "com.goat.frenzy2.simulator.highscore";


	#endregion
}
