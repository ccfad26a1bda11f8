/*
 * Toggles global sound through AudioManager.SoundState from a UI button, swaps the button sprite
 * to match, logs an analytics event naming the screen the toggle came from, and stores the choice
 * under "VolumeSave" in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AudioButton : MonoBehaviour {
	
	public Sprite soundOn;
	public Sprite soundOff;

	private Image myImage;

	// Use this for initialization
	void Start () {
		// SetButtonState reads myImage, so it must be cached here before any sprite update.
		myImage = this.gameObject.GetComponent<Image>();
		SetButtonState();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void FlipSound() {
		// Setting SoundState also writes the "Sound" pref and sets both audio sources' volume
		// through AudioManager.SetVolume.
		AudioManager.SoundState = !AudioManager.SoundState;
		SetButtonState();
		
		if (AudioManager.SoundState) 
		{
			var propertiesDict =  new Dictionary<string, string>();
			propertiesDict.Add("Source","In Game");

			// The scene name picks the event label: ThemeSelection maps to Options Screen,
			// Introduction to Intro Screen, and any other scene to Pause Screen.
			if(Application.loadedLevelName=="ThemeSelection")
			{
				GAHelper.LogEvent("Sound On",
				                  "Source",
				                  "Options Screen",
				                  1L);
			}
			else if(Application.loadedLevelName=="Introduction")
			{
				GAHelper.LogEvent("Sound On",
				                  "Source",
				                  "Intro Screen",
				                  1L);
			}
			else
			{
				GAHelper.LogEvent("Sound On",
				                  "Source",
				                  "Pause Screen",
				                  1L);
			}
			// "VolumeSave" is a separate key from AudioManager's "Sound"; one toggle writes both.
			PlayerPrefs.SetInt("VolumeSave",1);
		}
		else
		{
			var propertiesDict =  new Dictionary<string, string>();
			propertiesDict.Add("Source","In Game");

			if(Application.loadedLevelName=="ThemeSelection")
			{
				GAHelper.LogEvent("Sound Off",
				                  "Source",
				                  "Options Screen",
				                  1L);
			}
			else if(Application.loadedLevelName=="Introduction")
			{
				GAHelper.LogEvent("Sound Off",
				                  "Source",
				                  "Intro Screen",
				                  1L);
			}
			else
			{
				GAHelper.LogEvent("Sound Off",
				                  "Source",
				                  "Pause Screen",
				                  1L);
			}
			PlayerPrefs.SetInt("VolumeSave",0);
		}
		// Flushes the Sound and VolumeSave writes from this toggle to disk.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The sprite follows the stored SoundState, so the icon matches the saved setting when the
	/// button starts.
	/// </summary>
	private void SetButtonState() {
		
		if (AudioManager.SoundState) {
			myImage.sprite = soundOn;
		} else {
			myImage.sprite = soundOff;
		}
	}
}
