using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class PoliceCarLights : MonoBehaviour
{

	public Light[] lights;
	private bool isFlashing;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// A new pass starts only once the last one has ended, so the lights flash in turn.
		if (!isFlashing)
		{
			StartCoroutine_Auto(Delay());
		}
	}

	public virtual IEnumerator Delay()
	{
		isFlashing = true;
		for (int i = 0; i < lights.Length; i++)
		{
			// Exact float compares work only because intensities are set to exactly 0 or 1.5 here;
			// any other start value is never toggled.
			if (lights[i].intensity == 1.5f)
			{
				lights[i].intensity = 0;
			}
			yield return new WaitForSeconds(0.2f);
			if (lights[i].intensity == 0)
			{
				lights[i].intensity = 1.5f;
			}
			yield return new WaitForSeconds(0.2f);
		}
		isFlashing = false;
	}
}
