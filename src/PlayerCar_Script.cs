/*
 * Drives the player's car in a chase round and decides how the round ends. Each Update advances
 * the clock, speed and distance readouts. It sets wheel torque from touch buttons or the keyboard
 * and steering from device tilt or the keyboard, then shifts gears and sets engine pitch from
 * wheel rpm. A round ends once: by escape when the fleeing car leads by more than 350, by arrest
 * when its health bar shrinks, or by hitting an "obs" object. The end coroutines stop time and
 * raise the static isgameover, which TrafficControl reads to freeze traffic.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class PlayerCar_Script : MonoBehaviour
{

	/// <summary>
	/// Moved 1000 units forward in z each time the car enters a "road" trigger, so the road keeps
	/// reappearing ahead.
	/// </summary>
	public Transform Env;
	public Transform Playercar;
	public Transform Enemycar;
	/// <summary>
	/// Kept level with the player's z every frame; only its z is changed here.
	/// </summary>
	public Transform other;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public GUITexture forward;
	public GUITexture backward;
	public GUITexture Break;
	public GUITexture pausetexture;
	private float throttle;
	private bool istouch;
	public Vector3 dir = Vector3.zero;
	/// <summary>
	/// Set to 35 in Start; it scales tilt into dir.x and then scales dir.x again into the steer
	/// angle.
	/// </summary>
	private int AccelerateVal;
	public GameObject GameOverMenu;
	public GameObject ArrestedMenu;
	public TrafficControl script;
	public AICar_Script scriptAI;
	/// <summary>
	/// Static, so other scripts read it without a reference; it turns true only after an end
	/// coroutine's one-second wait.
	/// </summary>
	[System.NonSerialized]
	public static bool isgameover;
	/// <summary>
	/// Indexed by CurrentGear: it divides engine torque and multiplies wheel rpm, so it must hold
	/// at least one non-zero entry.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque = 600;
	public float MaxEngineRPM = 3000;
	public float MinEngineRPM = 1000;
	private float EngineRPM;
	private float gameTime;
	public GUIText timetext;
	public GUIText besttimetext;
	public GUIText speedtext;
	public GUIText distancetext;
	private float time;
	private float besttime;
	[System.NonSerialized]
	public static float speed;
	private float distance;
	private float Pcardistance;
	private string text;
	public int xRotationLimit = 10;
	public int yRotationLimit = 15;
	public int zRotationLimit = 10;
	public AudioClip hitsound;
	public bool isTouch;
	private bool isArrestStarted;
	private bool isGameOverStarted;
	public virtual void Start()
	{
		rigidbody.centerOfMass = Vector3.zero;
		AccelerateVal = 35;
		// Time is restored here because both end coroutines leave timeScale at 0.
		Time.timeScale = 1;
		isgameover = false;
		distance = 0;
		Pcardistance = 0;
		pausetexture.active = true;
		if (MenuMusic.is_Music_On)
			GameObject.Find("GameMusic").SendMessage("MusicOn");
		// Stored as whole seconds and read as 0 when absent; 125 is shown as "02:05" (125/60 → 2,
		// 125%60 → 5).
		besttime = PlayerPrefs.GetInt("besttime");
		text = string.Format("{0:00}:{1:00}", UnityBuiltins.parseInt(besttime / 60f), UnityBuiltins.parseInt(besttime % 60f));
		besttimetext.text = text;
		isTouch = false;
	}

	public virtual void Update()
	{
		Vector3 o = other.transform.position;
		o.z = Playercar.transform.position.z;
		other.transform.position = o;
		gameTime += Time.deltaTime;
		// Minutes and seconds are truncated: 75.4 s shows "01:15".
		text = string.Format("{0:00}:{1:00}", UnityBuiltins.parseInt(gameTime / 60f), UnityBuiltins.parseInt(gameTime % 60f));
		timetext.text = text;
		speed = rigidbody.velocity.magnitude;
		// Velocity magnitude is doubled and truncated for display, so 20.6 shows "41 Km".
		speedtext.text = RuntimeServices.op_Addition(UnityBuiltins.parseInt(speed * 2), " Km");
		Debug.Log(RuntimeServices.op_Addition("AccelerateVal", AccelerateVal));
		// Speed times frame time adds up the distance driven, which is compared with the fleeing
		// car's own running total.
		Pcardistance += speed * Time.deltaTime;
		// Positive dis means the fleeing car is ahead. Beyond 350 the round ends as an escape;
		// this test runs every frame until the pause takes hold, but GameOver acts only once.
		float dis = AICar_Script.distanceEn - Pcardistance;
		if ((dis > 350))
		{
			StartCoroutine_Auto(GameOver());
		}
		// Once the player leads by more than 20, the fleeing car is set upright each frame.
		if ((dis < -20))
		{
			Enemycar.transform.rotation = Quaternion.identity;
		}
		if ((dis < 0))
		{
			// Only the size of the gap is shown, whichever car leads.
			dis *= -1;
		}
		distancetext.text = RuntimeServices.op_Addition(UnityBuiltins.parseInt(dis), " M");
		// eulerAngles are in 0..360, so each is compared as a signed angle: -2 reads as 358, and
		// only tilts beyond the limit either way snap the car upright.
		if ((Mathf.Abs(Mathf.DeltaAngle(0, transform.rotation.eulerAngles.x)) > xRotationLimit))
		{
			transform.rotation = Quaternion.identity;
		}
		if ((Mathf.Abs(Mathf.DeltaAngle(0, transform.rotation.eulerAngles.y)) > yRotationLimit))
		{
			transform.rotation = Quaternion.identity;
		}
		if ((Mathf.Abs(Mathf.DeltaAngle(0, transform.rotation.eulerAngles.z)) > zRotationLimit))
		{
			transform.rotation = Quaternion.identity;
		}
		// Arrest triggers when the enemy health bar's x scale drops under 0.1; like the escape
		// test it runs every frame until time stops, and Arrested acts only once.
		if ((scriptAI.healthTex.transform.localScale.x < 0.1f))
		{
			StartCoroutine_Auto(Arrested());
		}
		// Drag grows with speed: at 50 it is 0.2, which also caps top speed.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		if ((Input.touchCount > 0))
		{
			int i = 0;
			Touch[] touches = Input.touches;
			int count = touches.Length;
			while ((i < count))
			{
				if ((touches[i].phase == TouchPhase.Stationary))
				{
					if (forward.HitTest(touches[i].position))
					{
						isTouch = true;
						// Holding forward adds 0.05 per frame, reaching about 1.5 after 30 frames,
						// while backward takes 0.2 per frame and can end near -1.6.
						if ((throttle < 1.5f))
						{
							throttle += 0.05f;
						}
					}
					if (backward.HitTest(touches[i].position))
					{
						if ((throttle > -1.5f))
						{
							throttle -= 0.2f;
						}
						Debug.Log(RuntimeServices.op_Addition("back", throttle));
					}
				}
				// Any lifted touch zeroes the throttle, even one that was not on a button.
				if ((touches[i].phase == TouchPhase.Ended))
				{
					throttle = 0;
					isTouch = false;
				}
				// Torque is applied once per touch in the loop, and the last touch's throttle is
				// what sticks.
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * throttle;
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * throttle;
				i++;
			}
		}
		// Engine rpm is the mean of the two front wheel rpms times the ratio: wheels at 500 and
		// 520 in ratio 4 give 2040.
		EngineRPM = (((FrontLeftWheel.rpm + FrontRightWheel.rpm)) / 2) * GearRatio[CurrentGear];
		ShiftGears();
		// Pitch runs from 1 upward and is capped at 2: 1500 of 3000 rpm gives 1.5.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;
		if ((audio.pitch > 2.0f))
		{
			audio.pitch = 2.0f;
		}
		// Off mobile, the keyboard axis overwrites any torque the touch loop set this frame.
		if (!IsMobile())
		{
			FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
			FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
		}
		if (IsMobile())
		{
			// Tilt is scaled twice by 35 and once by frame time: tilt 0.5 at 0.02 s gives dir.x
			// 0.35 and a 12.25° steer angle.
			dir.x = Input.acceleration.x * AccelerateVal * Time.deltaTime;
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("dir ", dir.x), "steerAngle "), AccelerateVal * dir.x));
			FrontLeftWheel.steerAngle = AccelerateVal * dir.x;
			FrontRightWheel.steerAngle = AccelerateVal * dir.x;
		}
		else
		{
			// Keyboard steering tops out at ±5°.
			FrontLeftWheel.steerAngle = 5 * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = 5 * Input.GetAxis("Horizontal");
		}
		if (Input.GetKeyDown("space"))
		{
			// Pressing space cuts drive and brakes the front wheels; the drag of 10 lasts until
			// the next frame recomputes it.
			FrontLeftWheel.motorTorque = 0;
			FrontRightWheel.motorTorque = 0;
			rigidbody.drag = 10;
			FrontLeftWheel.brakeTorque = 500;
			FrontRightWheel.brakeTorque = 500;
		}
		else
		{
			if (Input.GetKeyUp("space"))
			{
				// Releasing space clears the brakes on all four wheels.
				FrontLeftWheel.brakeTorque = 0;
				FrontRightWheel.brakeTorque = 0;
				BackLeftWheel.brakeTorque = 0;
				BackRightWheel.brakeTorque = 0;
			}
		}
	}

	/// <summary>
	/// On reaching max rpm, picks the lowest gear whose ratio keeps the left front wheel under max.
	/// For example, with ratios {4,3,2} and the wheel at 800, 3200 fails and 2400 passes, so gear 1
	/// is chosen. At or under min rpm it scans down for the highest gear above min. If no gear
	/// fits, the gear stays as it is.
	/// </summary>
	public virtual void ShiftGears()
	{
		int AppropriateGear;
		if ((EngineRPM >= MaxEngineRPM))
		{
			AppropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (((FrontLeftWheel.rpm * GearRatio[i]) < MaxEngineRPM))
				{
					AppropriateGear = i;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
		if ((EngineRPM <= MinEngineRPM))
		{
			AppropriateGear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (((FrontLeftWheel.rpm * GearRatio[j]) > MinEngineRPM))
				{
					AppropriateGear = j;
					break;
				}
			}
			CurrentGear = AppropriateGear;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if ((other.tag == "road"))
		{
			Vector3 RoadPos = Env.transform.position;
			RoadPos.z += 1000;
			Env.transform.position = RoadPos;
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// All three tags play the hit sound, but only "obs" ends the round.
		if (collision.gameObject.tag == "obs" || collision.gameObject.tag == "fence" || collision.gameObject.tag == "computercar")
			audio.PlayOneShot(hitsound);
		if (collision.gameObject.tag == "obs")
		{
			StartCoroutine_Auto(GameOver());
		}
	}

	/// <summary>
	/// The flag lets only the first start proceed, though Update starts it every frame while the
	/// condition holds; the wait runs in scaled time before time is stopped.
	/// </summary>
	public virtual IEnumerator Arrested()
	{
		if (isArrestStarted)
		{
			yield break;
		}
		isArrestStarted = true;
		// A new object gets a component added by type name before the music is turned off.
		GameObject goHZ = new GameObject("HZ ad");
		goHZ.AddComponent("HeyzapAdding");
		GameObject.Find("GameMusic").SendMessage("MusicOff");
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
		ArrestedMenu.SetActiveRecursively(true);
		isgameover = true;
		pausetexture.active = false;
		// The record is kept when none is stored yet, which reads as 0, or when this time is lower.
		if ((PlayerPrefs.GetInt("besttime") == 0) || (gameTime < PlayerPrefs.GetInt("besttime")))
		{
			// Saved as truncated whole seconds, the same unit Start reads back.
			PlayerPrefs.SetInt("besttime", (int)gameTime);
		}
	}

	public virtual IEnumerator GameOver()
	{
		if (isGameOverStarted)
		{
			yield break;
		}
		isGameOverStarted = true;
		GameObject goHZ = new GameObject("HZ ad");
		goHZ.AddComponent("HeyzapAdding");
		GameObject.Find("GameMusic").SendMessage("MusicOff");
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
		GameOverMenu.SetActiveRecursively(true);
		isgameover = true;
		pausetexture.active = false;
	}

	/// <summary>
	/// True only for the Android and iPhone players; every other platform uses keyboard input.
	/// </summary>
	public virtual bool IsMobile()
	{
		bool isMobile = Application.platform == RuntimePlatform.Android;
		if (!isMobile)
		{
			isMobile = Application.platform == RuntimePlatform.IPhonePlayer;
		}
		return isMobile;
	}
}
