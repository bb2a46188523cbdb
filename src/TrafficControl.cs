/*
 * Moves one traffic car, chosen by curCar, forward along z each frame while the round runs. Once
 * the player passes it by 50, it is placed ahead of one of the other cars in a random lane and its
 * offset restarts. Lane x values come from three two-entry arrays indexed by the shared randNum,
 * and movement stops while isgameover is true.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class TrafficControl : MonoBehaviour
{

	public GameObject car;
	public GameObject car1;
	public GameObject car2;
	public GameObject Playercar;
	public GameObject Enemycar;
	/// <summary>
	/// 1 drives car, 3 drives car1 and 2 drives car2; any other value moves nothing.
	/// </summary>
	public int curCar;
	private int randNum;
	private int randNumPosx;
	private int randNumPosx1;
	private int randNumPosx2;
	private int randNumPosz;
	/// <summary>
	/// The outer lanes are at 3.5 and 26.5 and the inner lanes at 10.5 and 19.5; every array has
	/// two entries, so randNum is always 0 or 1.
	/// </summary>
	private float[] xPositionArray1 = new float[]
	{
		3.5f,
		26.5f
	};
	private float[] xPositionArray2 = new float[]
	{
		3.5f,
		26.5f
	};
	private float[] xPositionArray = new float[]
	{
		10.5f,
		19.5f
	};
	/// <summary>
	/// Distance added since the car was last placed, measured from randNumPosz.
	/// </summary>
	private float zOffset;
	public PlayerCar_Script PlayerScript;
	public virtual void Start()
	{
		// The first base z is the managed car's own starting z, truncated.
		if ((curCar == 1))
		{
			randNumPosz = (int)(car.transform.position.z);
		}
		if ((curCar == 3))
		{
			randNumPosz = (int)(car1.transform.position.z);
		}
		if ((curCar == 2))
		{
			randNumPosz = (int)(car2.transform.position.z);
		}
		randNum = 0;
		randNum = UnityEngine.Random.Range(0, xPositionArray.Length);
		randNumPosx = (int)(xPositionArray[randNum]);
		randNum = UnityEngine.Random.Range(0, xPositionArray1.Length);
		randNumPosx1 = (int)(xPositionArray[randNum]);
		randNum = UnityEngine.Random.Range(0, xPositionArray2.Length);
		randNumPosx2 = (int)(xPositionArray[randNum]);
		zOffset = 0;
	}

	public virtual void Update()
	{
		// Keeps this object's rotation level every frame.
		transform.rotation = Quaternion.identity;
		// With the player at z 300 and car at 240, 300 > 290, so car jumps to car1's z + 120 in an
		// outer lane.
		if ((Playercar.transform.position.z > car.transform.position.z + 50) && (curCar == 1))
		{
			zOffset = 0;
			randNum = UnityEngine.Random.Range(0, xPositionArray1.Length);
			randNumPosz = (int)(car1.transform.position.z + 120);
			car.transform.position = new Vector3(xPositionArray1[randNum], 0.1032254f, randNumPosz);
		}
		else
		{
			if ((Playercar.transform.position.z > car1.transform.position.z + 50) && (curCar == 3))
			{
				zOffset = 0;
				randNum = UnityEngine.Random.Range(0, xPositionArray.Length);
				randNumPosz = (int)(car2.transform.position.z + 50);
				car1.transform.position = new Vector3(xPositionArray[randNum], 0.3f, randNumPosz);
			}
			else
			{
				if ((Playercar.transform.position.z > car2.transform.position.z + 50) && (curCar == 2))
				{
					zOffset = 0;
					randNum = UnityEngine.Random.Range(0, xPositionArray2.Length);
					randNumPosz = (int)(car.transform.position.z + 100);
					car2.transform.position = new Vector3(xPositionArray1[randNum], 0.3f, randNumPosz);
				}
			}
		}
		if (!(PlayerCar_Script.isgameover))
		{
			Traffic();
		}
	}

	public virtual void Traffic()
	{
		// Lane x is rebuilt from the last randNum and truncated, so 26.5 becomes 26 and 3.5
		// becomes 3.
		randNumPosx = (int)(xPositionArray[randNum]);
		randNumPosx1 = (int)(xPositionArray1[randNum]);
		randNumPosx2 = (int)(xPositionArray2[randNum]);
		if ((curCar == 1))
		{
			// zOffset grows per frame, not per second, so traffic speed depends on frame
			// rate.
			zOffset += 0.4f;
			// Base 400 plus ten frames at 0.4 puts the car at z 404.
			car.transform.position = new Vector3(randNumPosx1, 0.1032254f, randNumPosz + zOffset);
		}
		if ((curCar == 3))
		{
			zOffset += 0.3f;
			car1.transform.position = new Vector3(randNumPosx, 0.1032254f, randNumPosz + zOffset);
		}
		if ((curCar == 2))
		{
			zOffset += 0.3f;
			car2.transform.position = new Vector3(randNumPosx2, 0.3f, randNumPosz + zOffset);
		}
	}
}
