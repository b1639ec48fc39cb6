using UnityEngine;

[System.Serializable]
public class BgScript_BikeSelect1 : MonoBehaviour
{
    public float speed;
    public GameObject[] road_;
    float min_point;
    float max_point;
    /// <summary>
    /// Index of the road piece whose x position decides when to recycle; starts at 1.
    /// </summary>
    public int i=1;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // While the watched piece is right of x 0.02, both pieces scroll left at speed units per
        // second.
        if(!(road_[i].transform.position.x <= 0.02f))
        {
            road_[0].transform.position = new Vector3(road_[0].transform.position.x - (Time.deltaTime * speed), road_[0].transform.position.y, road_[0].transform.position.z);
            road_[1].transform.position = new Vector3(road_[1].transform.position.x - (Time.deltaTime * speed), road_[1].transform.position.y, road_[1].transform.position.z);
        }
        else
        {
            // Advance the watched index, wrapping past the last element; with two pieces and i=1,
            // i becomes 0.
            if(i>=road_.Length-1)
                i=0;
            else
                i++;

            // The newly watched piece jumps back to x 124.
            road_[i].transform.position = new Vector3(124, road_[i].transform.position.y, road_[i].transform.position.z);

        }

    }
}
