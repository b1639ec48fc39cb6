/*
 * Seven serializable anti-aliasing modes, numbered zero to six in order.
 */
using System;
using UnityEngine;

[Serializable]
public enum AAMode {
	FXAA2,
	FXAA3Console,
	FXAA1PresetA,
	FXAA1PresetB,
	NFAA,
	SSAA,
	DLAA,
}
