/*
 * Destroys this object once it falls more than distance units behind the chosen bike on z. Start
 * finds the GameControl on the object tagged GameController. It picks the bike at the saved
 * Bike_Num index, defaulting to 0. Update then runs the check each frame.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class DestroyPoint : MonoBehaviour
{
    public GameObject player;
    public float distance;
    public GameControl gameControl;
    public bool lockTrigger;
    public DestroyPoint()
    {
    }

    public virtual void Start()
    {
        this.gameControl = (GameControl)GameObject.FindWithTag("GameController").GetComponent("GameControl");
        this.player = gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num", 0)];
    }

    public virtual void resetTrigger()
    {
        this.lockTrigger = false;
    }

    public virtual void Update()
    {
        // For example, with the player at z 50 and distance 10, this is destroyed once its own z
        // drops below 40.
        if (this.player != null && !(this.gameObject.transform.position.z >= this.player.transform.position.z - this.distance))
        {
            Destroy(this.gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
