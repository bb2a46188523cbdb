/*
 * Controls a car steered only by device tilt. Each Update advances the clock fields and logs which
 * half of the screen stationary touches are on. It then sets drag, gear and engine pitch from
 * front wheel rpm and casts a ray straight ahead. Race and Brake are public and set the front
 * wheels to full drive or braking; nothing in this class calls them. FixedUpdate keeps a truncated
 * speed.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class PlayerCar_Script1 : MonoBehaviour
{

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque;
	public float BrakeTorgue = 400;
	public float MaxEngineRPM = 3000;
	public float MinEngineRPM = 1000;
	private float EngineRPM;
	public Vector3 dir = Vector3.zero;
	private int AccelerateVal;
	public float value1;
	public float petrolTime;
	public float barDisplay;
	/// <summary>
	/// These defaults are replaced in Start with (20, 20) and (60, 20).
	/// </summary>
	public Vector2 pos = new Vector2(20, 40);
	public Vector2 size = new Vector2(128, 16);
	public bool lifeCheck;
	public GameObject gameOverMenu;
	public GameObject pauseButton;
	public GameObject levelComplete;
	public int min;
	public int min1;
	public int sec;
	public int sec1;
	public float timecount;
	public float starttime;
	public GUIText timeCounter;
	public GameObject hud;
	public AudioClip skidSound;
	public GUIText speedText;
	public AudioClip sound1;
	public AudioClip sound2;
	public AudioClip sound3;
	private int speed;
	public bool fuelConsume;
	public GameObject centerofMass;
	private Vector3 startPosition;
	private Vector3 endPosition;
	public int roadCycles;
	/// <summary>
	/// Static and loaded from stored whole seconds in Start; Update splits it into min1 and sec1.
	/// </summary>
	[System.NonSerialized]
	public static float besttime;
	public RaycastHit hitinfo;
	public Ray ray;
	public virtual void Start()
	{
		PlayerPrefs.GetInt("sound", 1);
		// The mass centre comes from a child object's local position, so that object must be
		// assigned.
		rigidbody.centerOfMass = centerofMass.transform.localPosition;
		Time.timeScale = 1;
		PlayMusic();
		AccelerateVal = 30;
		petrolTime = 0;
		pos = new Vector2(20, 20);
		size = new Vector2(60, 20);
		besttime = PlayerPrefs.GetInt("besttime");
	}

	public virtual void Update()
	{
		timecount += Time.deltaTime;
		// 130 s gives min 2 and sec 10; the fields are left for other code to display.
		min = (int)(timecount / 60);
		sec = (int)(timecount % 60);
		min1 = (int)(besttime / 60);
		sec1 = (int)(besttime % 60);
		if ((Input.touchCount > 0))
		{
			int i = 0;
			Touch[] touches = Input.touches;
			int count = touches.Length;
			while ((i < count))
			{
				if ((touches[i].phase == TouchPhase.Stationary))
				{
					// A touch exactly on the midline matches neither half, and any touch not held
					// still sets value1 to 0.005.
					if ((touches[i].position.x < Screen.width / 2))
					{
						print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("touchPosition", touches[i].position), "screen Size"), Screen.width));
					}
					else
					{
						if ((touches[i].position.x > Screen.width / 2))
						{
							print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Number2 touchPosition", touches[i].position), "screen Size"), Screen.width));
						}
					}
				}
				else
				{
					value1 = 0.005f;
				}
				i++;
			}
		}
		rigidbody.drag = rigidbody.velocity.magnitude / 250;
		EngineRPM = (((FrontLeftWheel.rpm + FrontRightWheel.rpm)) / 2) * GearRatio[CurrentGear];
		ShiftGears();
		// Pitch starts at 0.35 and is capped at 3.
		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 0.35f;
		audio.volume = 1;
		if ((audio.pitch > 3))
		{
			audio.pitch = 3;
		}
		// Tilt 0.5 at 0.02 s gives dir.x 0.15 and, after ×30×3, a 13.5° steer angle.
		dir.x = Input.acceleration.x * AccelerateVal * Time.deltaTime / 2;
		FrontLeftWheel.steerAngle = AccelerateVal * dir.x * 3;
		FrontRightWheel.steerAngle = AccelerateVal * dir.x * 3;
		DetectCollision();
	}

	public virtual void FixedUpdate()
	{
		// Read in the physics step and truncated, so 12.9 is stored as 12.
		speed = (int)rigidbody.velocity.magnitude;
	}

	public virtual void Race()
	{
		FrontLeftWheel.brakeTorque = 0;
		FrontRightWheel.brakeTorque = 0;
		// There is no throttle here: drive is full engine torque over the current ratio, so higher
		// ratios give less torque.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear];
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear];
	}

	public virtual void Brake()
	{
		FrontLeftWheel.motorTorque = 0;
		FrontRightWheel.motorTorque = 0;
		FrontLeftWheel.brakeTorque = 300;
		FrontRightWheel.brakeTorque = 300;
	}

	/// <summary>
	/// Uses the same shift rule as the chase car: first fitting gear upward on overrev, last
	/// fitting gear downward on underrev.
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

	public virtual void OnCollisionEnter(Collision theCollision)
	{
		// Every collision except with "straighRoad" is logged by name.
		if (theCollision.gameObject.name != "straighRoad")
		{
			print(RuntimeServices.op_Addition("i am hitting", theCollision.gameObject.name));
		}
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		print("trigger");
		print(RuntimeServices.op_Addition("i am hitting", col.gameObject.name));
	}

	public virtual void PlayMusic()
	{
	}

	public virtual void StopMusic()
	{
		audio.Stop();
	}

	public virtual void SkidSound()
	{
	}

	public virtual void DetectCollision()
	{
		// Fills hitinfo with the first collider straight ahead, once per Update.
		Physics.Raycast(transform.position, transform.TransformDirection(Vector3.fwd), out hitinfo);
	}
}
