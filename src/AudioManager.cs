/*
 * Keeps one audio object alive across scenes: the first instance becomes the static singleton and
 * survives loads, while later copies destroy themselves. Its own AudioSource plays one-shot
 * effects and its first child's AudioSource plays background music. Sound on or off is a
 * PlayerPrefs flag, and setting it also sets both volumes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	static AudioManager _instance;
	public static AudioManager Instance {
		get {
			return _instance;
		}
	}
	
	private AudioSource bgmSource;
	
	public static bool SoundState {
		get {
			// Defaults to on (1) when nothing has been saved.
			return PlayerPrefs.GetInt("Sound", 1) == 1;
		}
		set {
			PlayerPrefs.SetInt("Sound", (value) ? 1 : 0);
			SetVolume((value) ? 1 : 0);
		}
	}
	
	void Start () {
		if(_instance) {
			Destroy(this.gameObject);
		} else {
			_instance = this;
			
			// Requires a child at index 0 that carries the music AudioSource.
			bgmSource = this.transform.GetChild(0).GetComponent<AudioSource>();
			
			DontDestroyOnLoad(this.gameObject);
			
			// Applies a saved "off" setting at startup so both sources begin muted.
			if(SoundState == false)
				SetVolume(0f);
		}
	}
	
	public static void PlayAudio(AudioClip clip)
	{
		_instance.GetComponent<AudioSource>().PlayOneShot(clip);
	}
	
	public static void PlayBGM(AudioClip bgm)
	{
		// Music requests made before any instance exists are ignored; the other static methods use
		// _instance without this check.
		if(_instance) {
			_instance.bgmSource.clip = bgm;
			_instance.bgmSource.Play();
		}
	}
	
	public static void StopBGM() {
		_instance.bgmSource.Stop();
	}
	
	public static void SetVolume(float vol) {
		_instance.GetComponent<AudioSource>().volume = vol;
		_instance.bgmSource.GetComponent<AudioSource>().volume = vol;
	}
}
