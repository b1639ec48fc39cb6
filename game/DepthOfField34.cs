/*
 * Serializable enums for depth-of-field quality, resolution, blurriness and bokeh placement. Each
 * member is given an explicit value rather than a sequential default.
 */
using System;
using UnityEngine;

[Serializable]
public enum Dof34QualitySetting {
  OnlyBackground = 1,
  BackgroundAndForeground = 2,
}

[Serializable]
public enum DofResolution {
  High = 2,
  Medium = 3,
  Low = 4,
}

[Serializable]
public enum DofBlurriness {
  Low = 1,
  High = 2,
  VeryHigh = 4,
}

[Serializable]
public enum BokehDestination {
  /// <summary>
  /// Background and Foreground are separate bits, so BackgroundAndForeground equals their bitwise
  /// OR.
  /// </summary>
  Background = 0x1,
  Foreground = 0x2,
  BackgroundAndForeground = 0x3,
}
