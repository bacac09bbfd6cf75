/*
 * Plays collision sounds chosen by physics material, capped per frame. It also keeps the music
 * on/off flag stored in player prefs, following changes made through PlayerPrefsExt.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	[System.Serializable]
	public class MaterialSound
	{
		public PhysicMaterial material;
		public AudioClip sound;
	}
	
	public MaterialSound[] soundBinding;
	public AudioClip defaultCollisionSound;

	/// <summary>
	/// Counts sounds played this frame; Update resets it, and GenerateSoundForCollider stops at
	/// Config.MaxSoundsPerFrame.
	/// </summary>
	private int soundsThisFrame = 0;
	
	private bool isMusicOn;

	void Awake()
	{
		isMusicOn = PlayerPrefsExt.GetBool(PlayerPrefsExt.PrefKeys.Music, true);
		Debug.Log("SoundManager > music is " + isMusicOn);
		PlayerPrefsExt.onPrefChanged += HandleonPrefChanged;
		UpdateMusicState();
	}

	void OnDestroy()
	{
		PlayerPrefsExt.onPrefChanged -= HandleonPrefChanged;
	}

	void HandleonPrefChanged (PlayerPrefsExt.PrefKeys key, string newValue)
	{
		if(key == PlayerPrefsExt.PrefKeys.Music)
		{
			// bool.Parse accepts only "True" or "False" (any case) and throws on other text.
			isMusicOn = bool.Parse(newValue);
			UpdateMusicState();
		}
	}

	void Update()
	{
		soundsThisFrame = 0;
	}
	
	void UpdateMusicState()
	{
	}
	
	void OnLevelWasLoaded(int level)
	{
		UpdateMusicState();
	}
	
	public AudioClip GetSoundForMaterial(PhysicMaterial material)
	{
		foreach(MaterialSound materialSound in soundBinding)
		{
			// Matches by substring, so a material named "Wood (Instance)" matches a binding named
			// "Wood". The first match in array order wins.
			if(material.name.Contains(materialSound.material.name))
			{
				return materialSound.sound;
			}	
		}
		
		return null;
	}
	
	public void GenerateSoundForCollider(Collider collider, Vector3 contactPoint)
	{
		if(soundsThisFrame >= Config.MaxSoundsPerFrame)
		{
			return;
		}
		
		AudioClip sound;
		// A collider with no material, or one with no binding, falls back to
		// defaultCollisionSound. Nothing plays and the count stays unchanged if that is null too.
		if(collider.sharedMaterial == null)
		{
			sound = defaultCollisionSound;
		}
		else
		{
			sound = GetSoundForMaterial(collider.sharedMaterial);
			
			if(sound == null)
			{
				sound = defaultCollisionSound;
			}
		}
		
		if(sound != null)
		{
			AudioSource.PlayClipAtPoint(sound, contactPoint);
			
			soundsThisFrame++;
		}
	}

	public void SwitchMusicState()
	{
		isMusicOn = !isMusicOn;
		PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.Music, isMusicOn);
	}

	public bool isMusicEnabled
	{
		get {
			return isMusicOn;
		}
	}
}
