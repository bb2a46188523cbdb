/*
 * Drives an AI car along one of two lanes toward the z position of the @object transform, with
 * simple gear shifting and engine sound. Each Update stores speed and distance in static fields
 * and checks the health bar's scale. It rights the car if it is tipped past its limits and picks a
 * lane from a forward raycast. It then steers, shifts and applies torque in that order, so torque
 * uses the gear ShiftGears leaves. Police-car collisions shrink the health bar, and once it is
 * nearly empty Arrested stops the music and freezes time.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class markSection
{
	public Vector3 pos = Vector3.zero;
	
	public Vector3 normal = Vector3.zero;
	
	public Vector4 tangent = Vector4.zero;
	
	public Vector3 posl = Vector3.zero;
	
	public Vector3 posr = Vector3.zero;
	
	public float intensity;
	
	public int lastIndex;
}

[System.Serializable]
public class AICar_Script : MonoBehaviour
{
	public Transform car;

	//EDITABLE VARIABLES 
	//Wheel Colliders
	public WheelCollider FrontLeftWheel;
	
	public WheelCollider FrontRightWheel;

	//Transmission 
	public Transform terrain;

	public float[] GearRatio;
	
	public int CurrentGear;

	public Quaternion initial;
	
	public float EngineTorque = 600f;
	
	public float MaxEngineRPM = 3000f;
	
	public float MinEngineRPM = 1000f;
	
	
	//Performance
	private float EngineRPM;
	private float xpos;
	public float[] objectx;
	
	//Waypoint Navigation
	private Transform[] waypoints;
	
	public Transform @object;
	
	private int currentWaypoint;
	private int currentpos;

	public GameObject healthTex;
	//Input
	private float inputSteer;
	
	private float inputTorque;

	/// <summary>
	/// These fields are static, so every instance shares them: each car's Update overwrites speedEn
	/// and adds to distanceEn.
	/// </summary>
	public static float speedEn = 0;
	public static float distanceEn = 0;

	public AudioClip CollidingSound;

	public int xRotationLimit = 20;

	public int yRotationLimit = 100;

	public int zRotationLimit = 20;

	private bool isArrestStarted;

	public void Start()
	{
		rigidbody.centerOfMass = Vector3.zero;
		xpos = 3.5f;
		initial = transform.rotation;
		// Static values outlive a scene reload, so the distance total restarts here.
		distanceEn = 0;
		terrain.position = new Vector3(-470.386f, 0, -2499.625f);

		foreach (float value in objectx)
		{
			print(value);
		}
	}
	
	public void Update()
	{
		speedEn = rigidbody.velocity.magnitude;
		distanceEn += speedEn * Time.deltaTime;
		// The z value is truncated toward zero, so 12.7 gives 12; OnCollisionEnter later moves the
		// car back to this z.
		currentpos = (int)transform.position.z;

		// The health bar's x scale serves as health. Each police hit removes 0.2, so from a scale
		// of 1 the fifth hit drops it under 0.1.
		if (healthTex.transform.localScale.x < 0.1f)
		{
			StartCoroutine(Arrested());
		}

		// eulerAngles are in 0..360, so each is compared as a signed angle against its own limit.
		if ((Mathf.Abs(Mathf.DeltaAngle(0, car.transform.rotation.eulerAngles.x)) > xRotationLimit) || (Mathf.Abs(Mathf.DeltaAngle(0, car.transform.rotation.eulerAngles.y)) > yRotationLimit)
			|| (Mathf.Abs(Mathf.DeltaAngle(0, car.transform.rotation.eulerAngles.z)) > zRotationLimit))
		{
			// Identity also zeroes yaw, so the car ends up facing world +z.
			car.transform.rotation = Quaternion.identity;
		
		}
		
		
        RaycastHit hit;
        Vector3 forward = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
		
		
		// -Vector3.back is world +z. Anything within 100 units ahead of a point one unit above the
		// car snaps xpos to the lane on the car's side of x = 15: x 10 gives 3.5, while x 15 or 20
		// gives 26.5.
		if (Physics.Raycast(forward, -Vector3.back, out hit, 100))
		{
			xpos = car.transform.position.x;
			
			if (xpos >= 15)
			{
				xpos = 26.5f;
			}
			else if(xpos <= 15)
			{
				xpos = 3.5f;
			}

		}
		if (xpos > 27)
		{
			xpos = 27;
		}
		else if(xpos < 3)
		{
			xpos = 3;
		}

		// Drag grows with speed: 25 units/s gives 0.1.
		rigidbody.drag = rigidbody.velocity.magnitude / 250;

		NavigateTowardsWaypoint();
		
		// Engine rpm is the mean front-wheel rpm times the current ratio. With ratio 3 and 500 rpm
		// it is 1500, which gives an audio pitch of 1.5 below.
		EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear];
		
		ShiftGears();

		audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;

		if(audio.pitch >= 2.0f)
			audio.pitch = 2.0f;

		// Torque falls as the ratio rises: 600 / 3 * 0.8 gives 160 per wheel.
		FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;
		FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * inputTorque;

		// inputSteer lies within -1..1, so steering stays within 10 degrees either way.
		FrontLeftWheel.steerAngle = 10 * inputSteer;
		FrontRightWheel.steerAngle = 10 * inputSteer;

	}
	
	/// <summary>
	/// An upshift picks the first gear, in array order, where front-left rpm times its ratio is
	/// under MaxEngineRPM. A downshift picks the last gear where that product is above
	/// MinEngineRPM, and if no gear fits, the current one is kept. With ratios {4, 3, 2} and 900
	/// rpm in gear 0, 3600 ≥ 3000 and 900 * 3 = 2700 is the first under 3000, so gear 1 is chosen.
	/// With 300 rpm in gear 2, 600 ≤ 1000 and only 300 * 4 = 1200 exceeds 1000, so gear 0 is
	/// chosen.
	/// </summary>
	public void ShiftGears()
	{
		int AppropriateGear;
		
		if ( EngineRPM >= MaxEngineRPM)
		{
			
			AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length; i ++ )
			{
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM )
				{	
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM <= MinEngineRPM )
		{
			AppropriateGear = CurrentGear;
			
			for ( int j = GearRatio.Length-1; j >= 0; j-- )
			{
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM )
				{
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	public void GetWaypoints()
	{
	}
	
	public void NavigateTowardsWaypoint()
	{
		// The target is the chosen lane at the car's height and at the z of @object, taken into
		// the car's local space. A target 3 units right and 4 ahead gives inputSteer 0.6 and
		// inputTorque 0.8; a target behind the car gives negative torque.
		Vector3 RelativeWaypointPosition = transform.InverseTransformPoint (new Vector3(xpos, transform.position.y, @object.position.z));
		inputSteer = RelativeWaypointPosition.x / RelativeWaypointPosition.magnitude;
		if (Mathf.Abs(inputSteer) < 106)
			inputTorque = RelativeWaypointPosition.z / RelativeWaypointPosition.magnitude;
		else
			inputTorque = 0;
	}

	public void OnTriggerEnter(Collider other)
	{
	}

	/// <summary>
	/// Returning IEnumerator lets Unity run this as a coroutine, so it can wait.
	/// </summary>
	public IEnumerator OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "policecar")
		{
			audio.PlayOneShot(CollidingSound);
		    
			Vector3 healthScale = healthTex.transform.localScale;
			healthScale.x -= 0.2f;
			healthTex.transform.localScale = healthScale;
			yield return new WaitForSeconds(0.3f);
			// currentpos keeps updating during the wait, so the car returns to its latest
			// truncated z at a fixed height while keeping its x.
			transform.position = new Vector3(car.transform.position.x, 1.420713f, currentpos);
		}
	}
	

	public IEnumerator Arrested()
	{
		// Update starts this every frame under 0.1, but only the first run acts.
		if (isArrestStarted)
		{
			yield break;
		}
		isArrestStarted = true;
		// This needs an object named GameMusic. WaitForSeconds runs on scaled time, so the freeze
		// comes one game second later.
		GameObject.Find("GameMusic").SendMessage("MusicOff");
		yield return new WaitForSeconds(1);
        Time.timeScale = 0;
	}
}
