/*
 * Spawns the next road segment ahead of the main camera, then removes itself once the camera is
 * far past. The first time the condition holds, it advances init_ by inc_ along z and instantiates
 * road_ there. bool_ then latches so later frames skip spawning.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class CreatRoad : MonoBehaviour
{
    public GameObject road_;
    public Vector3 init_;
    public float next_pos;
    public float inc_;
    public GameObject cam_;
    public bool bool_;
    public CreatRoad()
    {
        this.inc_ = 23.44677f;
    }

    public virtual void Start()
    {
        this.cam_ = GameObject.FindGameObjectWithTag("MainCamera");
        this.bool_ = false;
    }

    public virtual void Update()
    {
        // Fires once the camera's z passes init_.z - 20; with init_.z at 0, that is when the
        // camera moves beyond z -20.
        if (!(this.cam_.transform.position.z <= this.init_.z - 20) && !this.bool_)
        {
            this.bool_ = true;
            // init_ is advanced before Instantiate, so the new segment sits inc_ further on, and
            // the destroy check below uses this new z.
            this.init_.z = this.init_.z + this.inc_;
            Instantiate(this.road_, this.init_, Quaternion.identity);
        }

        if (this.cam_.transform.position.z <= this.init_.z + 100)
        {
        }
        else
        {
            // Reached when the camera is more than 100 units past the advanced init_.z.
            Destroy(this.gameObject);
        }
    }
    public virtual void Main()
    {
    }
}
