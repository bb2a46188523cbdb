/*
 * Enumerates five main-menu actions, from starting play to retrying.
 */
using UnityEngine;

public enum MainMenu {
	PLAY,
	MORE,
	BACK,
	MAINMENU,
	RETRY
}
