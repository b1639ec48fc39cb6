/*
 * Recycles road pieces: when the camera is 300 units past piece i, i moves on cyclically and that
 * piece jumps forward by twice inc_. E.g. pieces at z 0 and 1996 with i = 1: once the camera is
 * past 2296, piece 0 goes to 3992.
 */
using UnityEngine;

[System.Serializable]
public class RoadInfinite : MonoBehaviour {
	
	public GameObject[] road_;
	public Vector3 init_;
	public float next_pos;
	public float inc_;
	public GameObject cam_;
	public bool bool_;
	public int i;
	
	
	public RoadInfinite()
	{
		this.inc_ = 1996f;
		this.i = 1;
	}
	
	public  void Start()
	{
		// -1 is SleepTimeout.NeverSleep, so the screen stays on.
		Screen.sleepTimeout = -1;
		this.cam_ = GameObject.FindGameObjectWithTag("MainCamera");
		this.bool_ = false;
	}
	
	public  void Update()
	{
		if (this.cam_.transform.position.z > this.road_[this.i].transform.position.z + 300)
		{
			if (this.i < this.road_.Length - 1)
			{
				this.i++;
			}
			else
			{
				this.i = 0;
			}
			Vector3 position = this.road_[this.i].transform.position;
			position.z = this.road_[this.i].transform.position.z + this.inc_ * 2;
			this.road_[this.i].transform.position = position;
		}
	}


}
