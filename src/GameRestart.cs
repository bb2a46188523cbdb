using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class GameRestart : MonoBehaviour
{
	public Transform player;

	public Transform target; // Create a public variable called target. 
	
	 private Vector3 pinitialPos;
        private Quaternion pinitialRotation;
	
	private Vector3 initialPos; // Create a hidden initialPos variable.
	private Quaternion initialRotation; // Create a hidden initialRotation variable.
	
	// Use this for initialization
	public void Start()
	{
		// The poses taken here are the reset points, so later moves never change where a reset
		// goes.
		pinitialPos = player.transform.position;
                pinitialRotation = player.transform.rotation;


		initialPos = target.transform.position; // Store the target position into the initialPos variable.
		initialRotation = target.transform.rotation; // Store the target rotation into the initialRotation variable.
	}
	
	// Update is called once per frame
	public void Update()
	{
	}
	
	/// <summary>
	/// Any trigger tagged obs puts both the player and the target back to their start poses.
	/// Rotation is set before position.
	/// </summary>
	public void OnTriggerEnter( Collider  other)
	{
		// If object has tag "obs"
		if( other.tag == "obs" )
		{
			// Reset the player's position to pinitialPos.
			player.transform.rotation = pinitialRotation;
            player.transform.position = pinitialPos;


			target.transform.rotation = initialRotation; // Reset the target's rotation to initialRotation. 
			target.transform.position = initialPos;
		}
	}
}
