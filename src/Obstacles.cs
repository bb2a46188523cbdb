/*
 * Sets the static hit flag when a collider tagged xpos enters this trigger; Start clears it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Obstacles : MonoBehaviour
{
	public static bool hit;

	public void Start()
	{
		hit = false;
	}
	
	public void Update()
	{
	}

	public void OnTriggerEnter( Collider  other)
	{
		if (other.tag == "xpos")
		{
			print(other.transform.gameObject.name + "hitting me");
			hit = true;
		}
	}
}
