using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class DestroyMain : MonoBehaviour
{

    public DestroyMain() : base()
    {
    }

    public virtual new void Start()
    {
    }

    public virtual new void Update()
    {
    }

    public virtual new void OnTriggerEnter(Collider bj)
    {
        // Only objects tagged "Hurdle" are removed; anything else passing the end trigger stays.
        if (bj.gameObject.transform.tag.Equals("Hurdle"))
        {
            Destroy(bj.gameObject);
        }
    }

    public virtual new void Main()
    {
    }
}
