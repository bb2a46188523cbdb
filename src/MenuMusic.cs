/*
 * Runs a music toggle button. Start reads the saved PlayerPrefs key music, defaulting it to on at
 * first launch, then sets the button texture and sends MusicOn or MusicOff to the object named
 * MainMusic. Taps and clicks flip the static is_Music_On, save it and send the matching message.
 * Touches are handled in Update, and mouse-ups only off Android and iPhone, so one tap is not
 * toggled twice. Hovering only refreshes the texture, and plays a click while music is on.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class MenuMusic : MonoBehaviour
{
	public GUITexture menuSound;

	public Texture2D[] Sound_tex_on;

	public Texture2D[] Sound_tex_off;

	public static bool is_Music_On;

	public AudioClip click;

	public static bool is_touch_on_btn;

	public void Start()
	{
		// A missing key reads as 0, so this runs only on first launch.
		if (PlayerPrefs.GetInt("is_first_music") == 0)
		{
			PlayerPrefs.SetInt("is_first_music", 1);
			PlayerPrefs.SetInt("music", 1);
			is_Music_On = true;
		}
		if (PlayerPrefs.GetInt("music") == 1)
		{
			is_Music_On = true;
			GameObject.Find("MainMusic").SendMessage("MusicOn");
		}
		else
		{
			is_Music_On = false;
			GameObject.Find("MainMusic").SendMessage("MusicOff");
		}
		if (is_Music_On)
		{
			Debug.Log("music on");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("music off");
			menuSound.texture = Sound_tex_off[0];
		}
	}
	
	public void Update()
	{
		if (Input.touchCount > 0)
		{
			// Every touch that begins on the button toggles once, so two such touches in one frame
			// cancel out.
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began)
				{
					if (menuSound.HitTest(touch.position))
					{
						if (is_Music_On)
						{
							is_Music_On = false;
							GameObject.Find("MainMusic").SendMessage("MusicOff");
							if (is_Music_On)
							{
								Debug.Log("sound on selector");
								menuSound.texture = Sound_tex_on[0];
							}
							else
							{
								Debug.Log("sound off selector");
								menuSound.texture = Sound_tex_off[0];
							}
							if (is_Music_On)
							{
								audio.PlayOneShot(click);
							}
							PlayerPrefs.SetInt("music", 0);
						}
						else
						{
							is_Music_On = true;
							if (is_Music_On)
							{
								menuSound.texture = Sound_tex_on[0];
							}
							else
							{
								menuSound.texture = Sound_tex_off[0];
							}
							PlayerPrefs.SetInt("music", 1);
							GameObject.Find("MainMusic").SendMessage("MusicOn");
						}
					}
				}
			}
		}
	}

	public void OnMouseEnter()
	{
		if (is_Music_On)
		{
			Debug.Log("sound on selector");
			menuSound.texture = Sound_tex_on[0];
		}
		else
		{
			Debug.Log("sound off selector");
			menuSound.texture = Sound_tex_off[0];
		}
		if (is_Music_On)
		{
			audio.PlayOneShot(click);
		}
	}

	public void OnMouseExit()
	{
		if (is_Music_On)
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
			if (is_Music_On)
			{
				is_Music_On = false;
				GameObject.Find("MainMusic").SendMessage("MusicOff");
				menuSound.texture = Sound_tex_off[0];
				// The click sounds only when music is being turned off.
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("music", 0);
			}
			else
			{
				is_Music_On = true;
				menuSound.texture = Sound_tex_on[0];
				PlayerPrefs.SetInt("music", 1);
				GameObject.Find("MainMusic").SendMessage("MusicOn");
			}
		}
	}

	/// <summary>
	/// Returns true on Android and iPhone players, where OnMouseUp leaves toggling to the touch
	/// handling in Update.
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
