/*
 * Destroys any object tagged Hurdle that enters this object's trigger collider; objects with any
 * other tag are left alone.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class DestroyMain : MonoBehaviour
{

    public DestroyMain()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Equals compares case-sensitively, so only the exact tag Hurdle matches.
        if (other.gameObject.transform.tag.Equals("Hurdle"))
        {
            Destroy(other.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
