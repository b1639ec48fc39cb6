/*
 * Moves the attached object forward along the world z axis every frame at a fixed 30 units per
 * second, with no input.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class BikeControlMain : MonoBehaviour
{

    public BikeControlMain()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Scaling by Time.deltaTime keeps the speed frame-rate independent; at 60 fps each frame
        // adds 0.5.
        var newZ = gameObject.transform.position.z + Time.deltaTime * 30;
        var bikeTransform = gameObject.transform;
        var position = bikeTransform.position;
        position.z = newZ;
        bikeTransform.position = position;
    }
    public virtual void Main()
    {
    }
}
