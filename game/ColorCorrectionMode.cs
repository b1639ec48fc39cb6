/*
 * Serializable choice between Simple (0) and Advanced (1) color correction modes.
 */
using System;
using UnityEngine;

[Serializable]
public enum ColorCorrectionMode
{
	Simple = 0,
	Advanced = 1,
}
