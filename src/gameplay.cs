/*
 * Enumerates seven in-game commands, including pausing, resuming, retrying and stepping.
 */
using UnityEngine;

public enum GAMEPLAY
{
	PAUSE,
	RESUME,
	RETRY,
	MAINMENU,
	EXIT,
	FORWARD,
	BACKWARD
}
