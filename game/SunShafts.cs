/*
 * Serializable enums choosing a sun shaft blend mode and a three-level resolution.
 */
using System;
using UnityEngine;

[Serializable]
public enum ShaftsScreenBlendMode {
  Screen = 0,
  Add = 1,
}

[Serializable]
public enum SunShaftsResolution {
  Low = 0,
  Normal = 1,
  High = 2,
}
