/*
 * Serializable lens flare styles: Ghosting, Anamorphic or Combined, numbered zero to two.
 */
using System;
using UnityEngine;

[Serializable]
public enum LensflareStyle34 {
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
