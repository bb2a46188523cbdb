/*
 * Plays or stops this object's AudioSource when sent MusicOn or MusicOff.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class MainMenu_Music : MonoBehaviour
{
	public void MusicOn()
	{
		audio.Play();
	}

	public void MusicOff()
	{
		audio.Stop();
	}
}
