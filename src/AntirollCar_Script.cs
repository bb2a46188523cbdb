/*
 * Acts as an anti-roll bar for one axle. Each wheel's suspension travel runs from 0 when
 * compressed to 1 when extended, and is 1 when airborne. The more extended side is pushed down and
 * the other side up by the same force.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class AntirollCar_Script : MonoBehaviour
{
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	public float AntiRoll = 5000f;

	public void FixedUpdate()
	{
		WheelHit hit;
		float travelL = 1.0f;
		float travelR = 1.0f;
		bool groundedL = WheelL.GetGroundHit(out hit);

		if (groundedL)
			travelL = (-WheelL.transform.InverseTransformPoint(hit.point).y - WheelL.radius) / WheelL.suspensionDistance;

		bool groundedR = WheelR.GetGroundHit(out hit);

		if (groundedR)
			travelR = (-WheelR.transform.InverseTransformPoint(hit.point).y - WheelR.radius) / WheelR.suspensionDistance;

		// For example, travel of 0.6 against 0.4 with AntiRoll 5000 gives a force of 1000.
		float antiRollForce = (travelL - travelR) * AntiRoll;
		
		
		
		if (groundedL)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -antiRollForce,
				WheelL.transform.position);

		if (groundedR)
			rigidbody.AddForceAtPosition(WheelR.transform.up * antiRollForce,
				WheelR.transform.position);
    }
}
