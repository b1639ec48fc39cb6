/*
 * Serializable edge detection modes, from Triangle and Sobel filters to luminance.
 */
using System;
using UnityEngine;

[Serializable]
public enum EdgeDetectMode  {
  TriangleDepthNormals = 0,
  RobertsCrossDepthNormals = 1,
  SobelDepth = 2,
  SobelDepthThin = 3,
  TriangleLuminance = 4,
}
