/*
 * Enumerates the three axes X, Y and Z as named constraint choices.
 */
using UnityEngine;

public enum ConstraintAxis
{
	X, Y, Z
}
