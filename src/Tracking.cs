/*
 * Each frame, places this object at the target's main-camera viewport position, slightly above it,
 * and higher when the field of view is exactly 20.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Tracking : MonoBehaviour
{

	public Transform target;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 viewpos = Camera.main.WorldToViewportPoint(target.position);
		Vector3 o = transform.position;
		o.x = viewpos.x;
		o.y = viewpos.y + 0.045f;
		o.z = viewpos.z;
		transform.position = o;
		// The exact comparison only matches a field of view set to precisely 20.
		if ((Camera.main.fieldOfView == 20))
		{
			o.y = viewpos.y + 0.14f;
			transform.position = o;
		}
	}
}
