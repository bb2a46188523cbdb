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
		Vector3 viewpos;
		// Viewport coordinates are written straight into this object's world position, so it must
		// be a screen-space element such as a GUIText.
		viewpos = Camera.main.WorldToViewportPoint(target.position);
		float x;
		x = (float)(viewpos.x);
		Vector3 o;
		o = (Vector3)(transform.position);
		o.x = x;
		transform.position = o;
		float y;
		y = (float)((viewpos.y + 0.045f));
		Vector3 o2;
		o2 = (Vector3)(transform.position);
		o2.y = y;
		transform.position = o2;
		float z;
		z = (float)(viewpos.z);
		Vector3 o3;
		o3 = (Vector3)(transform.position);
		o3.z = z;
		transform.position = o3;
		// At a field of view of 20 the label is lifted to 0.14 above the target instead of 0.045.
		if ((Camera.main.fieldOfView == 20))
		{
			float y2;
			y2 = (float)(viewpos.y + 0.14f);
			Vector3 o4 = transform.position;
			o4.y = y2;
			transform.position = o4;
		}
	}
}
