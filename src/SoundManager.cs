/*
 * Plays game music and sounds through one shared AudioSource and applies the sound on/off setting
 * through its volume.
 */
using UnityEngine;
public enum GameSounds
{
	title = 0,
	ingame1 = 1,
	ingame2 = 2,
	camera = 3
}
public class SoundManager : MonoBehaviour 
{
	public AudioClip title;
	public AudioClip ingame1;
	public AudioClip ingame2;
	public AudioClip camera;

	public static SoundManager Instance;

	private static AudioSource source01;

	/// <summary>
	/// Every instance persists across scenes; Instance is taken from the object named SoundManager,
	/// not necessarily this one, and the static methods need this to have run first.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		if (Instance == null) 
		{
			Instance = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
			source01 = Instance.GetComponent<AudioSource> ();
		}
	}

	/// <summary>
	/// Sets both the volume and the stored preference in RALVENIXGameConstants.isSoundOn.
	/// </summary>
	public static void ToggleSound(bool turnOn)
	{ 
		//Toggle all the sound.
		if (turnOn) 
		{
			GAHelper.LogEvent("Sound - ON", "Tap");
			source01.volume = 1f;
			RALVENIXGameConstants.isSoundOn = true;
		}
		else
		{
			GAHelper.LogEvent("Sound - OFF", "Tap");
			source01.volume = 0f;
			RALVENIXGameConstants.isSoundOn = false;
		}
	}

	/// <summary>
	/// Leaves the stored preference alone: turning on restores the volume that preference allows,
	/// and turning off always mutes.
	/// </summary>
	public static void ToggleSoundLocal(bool turnOn)
		{ 
			//Toggle all the sound.
			if (turnOn) 
			{
				if (RALVENIXGameConstants.isSoundOn) {
					GAHelper.LogEvent("Sound - ON", "Tap");
					source01.volume = 1f;
				} else {
					GAHelper.LogEvent("Sound - OFF", "Tap");
					source01.volume = 0f;
				}
			}
			else
			{
				GAHelper.LogEvent("Sound - OFF", "Tap");
				source01.volume = 0f;
			}
		}

	/// <summary>
	/// Replaces the current clip and restarts playback; any other value falls back to ingame1.
	/// </summary>
	public static void PlaySound(GameSounds gameSound)
	{
		switch(gameSound)
		{
			case GameSounds.title:
				source01.clip = Instance.title;	
			break;

			case GameSounds.ingame1:
				source01.clip = Instance.ingame1;	
			break;

			case GameSounds.ingame2:
				source01.clip = Instance.ingame2;	
			break;

			case GameSounds.camera:
				source01.clip = Instance.camera;	
			break;

			default:
				source01.clip = Instance.ingame1;	
			break;


		}
		source01.Play();
	}
}
