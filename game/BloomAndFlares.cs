/*
 * Serializable enums for a bloom tweak level, HDR switching and screen blending.
 */
using System;
using UnityEngine;

[Serializable]
public enum TweakMode34 {
  Basic = 0, Complex = 1,
}

[Serializable]
public enum HDRBloomMode {
  Auto = 0,
  On = 1,
  Off = 2,
}

[Serializable]
public enum BloomScreenBlendMode {
  Screen = 0,
  Add = 1,
}
