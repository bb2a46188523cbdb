/*
 * Enumerates three terrain feature kinds: mountains, hills and plateaus.
 */
using UnityEngine;

public enum FeatureType
{
	Mountains, Hills, Plateaus
}
