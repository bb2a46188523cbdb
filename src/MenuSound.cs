/*
 * Runs a sound toggle button that messages no other object: the choice lives only in the static
 * is_Sound_On and the saved PlayerPrefs key sound. Start defaults the setting to on at first
 * launch through is_first_sound, then sets the button texture. Touches in Update flip it, and so
 * do mouse-ups off Android and iPhone. Hovering refreshes the texture, and clicks while sound is
 * on.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class MenuSound : MonoBehaviour
{
	public GUITexture menuSound;

	public Texture2D[] Sound_tex_on;

	public Texture2D[] Sound_tex_off;

	public static bool is_Sound_On;

	public AudioClip click;

	public static bool is_touch_on_btn;

	public void Start()
	{
		// Unset keys read as 0, so this branch runs only on first launch.
		if (PlayerPrefs.GetInt("is_first_sound") == 0)
		{
			PlayerPrefs.SetInt("is_first_sound", 1);
			PlayerPrefs.SetInt("sound", 1);
			is_Sound_On = true;
		}
		if (PlayerPrefs.GetInt("sound") == 1)
		{
			is_Sound_On = true;
		}
		else
		{
			is_Sound_On = false;
		}
		if (is_Sound_On)
		{
			Debug.Log("sound on");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound on");
			menuSound.texture = Sound_tex_off[0];
		}
	}
	
	public void Update()
	{
		if (Input.touchCount > 0)
		{
			// Each touch beginning on the button toggles, so two in one frame leave the state
			// unchanged.
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					if (menuSound.HitTest(touch.position))
					{
						if (is_Sound_On)
						{
							is_Sound_On = false;
							if (is_Sound_On)
							{
								Debug.Log("sound on selector");
								menuSound.texture = Sound_tex_on[0];
							}
							else
							{
								Debug.Log("sound off selector");
								menuSound.texture = Sound_tex_off[0];
							}
							if (is_Sound_On)
							{
								audio.PlayOneShot(click);
							}
							PlayerPrefs.SetInt("sound", 0);
						}
						else
						{
							is_Sound_On = true;
							if (is_Sound_On)
							{
								menuSound.texture = Sound_tex_on[0];
							}
							else
							{
								menuSound.texture = Sound_tex_off[0];
							}
							PlayerPrefs.SetInt("sound", 1);
						}
					}
				}
			}
		}
	}

	public void OnMouseEnter()
	{
		if (is_Sound_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
		if (is_Sound_On)
		{
			audio.PlayOneShot(click);
		}
	}

	public void OnMouseExit()
	{
		if (is_Sound_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
	}

	public void OnMouseUp()
	{
		if (!IsMobile())
		{
			if (is_Sound_On)
			{
				is_Sound_On = false;
				menuSound.texture = Sound_tex_off[0];
				// The click sounds only when sound is being turned off.
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("sound", 0);
			}
			else
			{
				is_Sound_On = true;
				menuSound.texture = Sound_tex_on[0];
				PlayerPrefs.SetInt("sound", 1);
			}
		}
	}

	/// <summary>
	/// Returns true on Android and iPhone players, where toggling is left to Update's touch
	/// handling.
	/// </summary>
	public  bool IsMobile()
	{
		bool isMobile = Application.platform == RuntimePlatform.Android;
		if (!isMobile)
		{
			isMobile = Application.platform == RuntimePlatform.IPhonePlayer;
		}
		return (isMobile);
	}
}
