// Stand-in for the Heyzap ad component, which the game adds by name when a round ends. It shows
// no ad and only says so in the log.
using UnityEngine;

public class HeyzapAdding : MonoBehaviour
{
	void Awake()
	{
		Debug.Log("HeyzapAdding: no ad is shown here");
	}
}
