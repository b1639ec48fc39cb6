// Scene stand-ins: plain components for scene objects whose scripts are not in this code and whose
// work would outgrow all their callers. Each prints what it was asked and does nothing more.
using UnityEngine;

/// <summary>The ad network on the object named GameObjectRise.</summary>
public class AdNetworkStandIn : MonoBehaviour
{
    void callInterstial() => Debug.Log("ads: callInterstial");
    void callIVideo() => Debug.Log("ads: callIVideo");
    void callIRate() => Debug.Log("ads: callIRate");
}

/// <summary>The player's bike controls (nitro, stunts, weapons, reset) on the bike.</summary>
public class BikeControlsStandIn : MonoBehaviour
{
    void NitroOnButton() => Debug.Log("bike: NitroOnButton");
    void NitroOffButton() => Debug.Log("bike: NitroOffButton");
    void StuntButtonOn() => Debug.Log("bike: StuntButtonOn");
    void StuntButtonOff() => Debug.Log("bike: StuntButtonOff");
    void FireMe() => Debug.Log("bike: FireMe");
    void PunchButton() => Debug.Log("bike: PunchButton");
    void KickButton() => Debug.Log("bike: KickButton");
    void StuntBike() => Debug.Log("bike: StuntBike");
    void ResetGame() => Debug.Log("bike: ResetGame");
}

/// <summary>The traffic spawner on the spawn point.</summary>
public class TrafficSpawnerStandIn : MonoBehaviour
{
    void StartSpannning() => Debug.Log("spawner: StartSpannning");
    void ResetSpan() => Debug.Log("spawner: ResetSpan");
}

/// <summary>The road's crash sound on road_control.</summary>
public class RoadSoundStandIn : MonoBehaviour
{
    void crash() => Debug.Log("road_control: crash");
}
