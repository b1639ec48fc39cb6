/*
 * Holds two audio clips assigned in the inspector; its Unity event methods are empty, so it plays
 * nothing itself.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class BikeSound : MonoBehaviour
{
    public AudioClip eng_start;
    public AudioClip eng_drive;
    public BikeSound()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
