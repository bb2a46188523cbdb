using UnityEngine;

/// <summary>
/// Keeps the music and effects volumes that the settings screen steps. Both start from the bars
/// that screen saved, widths of 0..300, so a width of 300 is a volume of 1.
/// </summary>
public class StartUpSoundController_Script : MonoBehaviour {

	public AudioClip buttonSound;
	
	public float soundVolume;
	public float FXVolume;

	void Start () {
		soundVolume = PlayerPrefs.GetInt("progressBarWidth_Sound", 30) / 300f;
		FXVolume = PlayerPrefs.GetInt("progressBarWidth_FX", 300) / 300f;
		// The music plays from the AudioSource on this object.
		audio.volume = soundVolume;
	}
	
	public virtual void playButtonSound () {
		audio.PlayOneShot(buttonSound, FXVolume);
	}
	
	// Each step is 0.1, one step of the settings bar, and stays within 0..1.
	public virtual void soundVolumeInc () {
		soundVolume = Mathf.Clamp01(soundVolume + 0.1f);
		audio.volume = soundVolume;
	}
	public virtual void soundVolumeDec () {
		soundVolume = Mathf.Clamp01(soundVolume - 0.1f);
		audio.volume = soundVolume;
	}
	
	public virtual void FXVolumeInc () {
		FXVolume = Mathf.Clamp01(FXVolume + 0.1f);
	}
	public virtual void FXVolumeDec () {
		FXVolume = Mathf.Clamp01(FXVolume - 0.1f);
	}
}
