/*
 * Music and sound volume are static and on/off only. Awake loads both from PlayerPrefs, defaulting
 * to 1. Each toggle flips its value between 0 and 1, saves both values and updates both buttons.
 */
using UnityEngine;

public class VolumeControllerBehaviour : MonoBehaviour {
	
	public UIStateToggleBtn _musicToggle;
	public UIStateToggleBtn _soundToggle;
	public AudioControllerClass _menuMusic;
	
	public static float _musicVolume	= 1.0f;
	public static float _soundVolume	= 1.0f;
	
	public void Awake() {
		
		_musicVolume = PlayerPrefs.GetFloat("_musicVolume", 1.0f);
		_soundVolume = PlayerPrefs.GetFloat("_soundVolume", 1.0f);
		
		SetButtons();
		
	}
	
	private void SetButtons() {
		
		// A volume below 0.5 counts as off and maps to button state 1; any other value maps to
		// state 0.
		if(_musicVolume < 0.5f) {
			_musicToggle.SetState(1);
		} else {
			_musicToggle.SetState(0);
		}
		
		if(_soundVolume < 0.5f) {
			_soundToggle.SetState(1);
		} else {
			_soundToggle.SetState(0);
		}
				
	}
	
	private void WriteToPrefs() {
		PlayerPrefs.SetFloat("_musicVolume", _musicVolume);
		PlayerPrefs.SetFloat("_soundVolume", _soundVolume);
	}
	
	
	
	public void OnMusicToggle() {
		Debug.Log("MusicToggle");
		if(_musicVolume < 0.5f) {
			_musicVolume = 1.0f;
			// Only music fades the menu music controller; the sound toggle only changes the stored
			// value.
			_menuMusic.FadeIn();
			
		} else {
			_musicVolume = 0.0f;
			_menuMusic.FadeOut();
		}
		WriteToPrefs();
		SetButtons();
	}
	
	public void OnSoundToggle() {
		Debug.Log("SoundToggle!");
		if(_soundVolume < 0.5f) {
			_soundVolume = 1.0f;
		} else {
			_soundVolume = 0.0f;
		}
		WriteToPrefs();
		SetButtons();
	}
}
