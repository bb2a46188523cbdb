using UnityEngine;

// Defines the different states of our controls
public enum ControlState
{
	/// <summary>
	/// This is value 0, the default for an unassigned ControlState.
	/// </summary>
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
