/*
 * Scrolls two road pieces toward negative x at speed units per second; once piece i reaches x 0.02
 * or less, i moves on and that piece jumps to x 124.
 */
using UnityEngine;
[System.Serializable]
public class RoadScript_BikeSelect : MonoBehaviour {
	
	public float speed;
	public GameObject[] road_;
	private float min_point;
	private float max_point;
	public int i;
	
	public RoadScript_BikeSelect()
	{
		this.i = 1;
	}
	
	public  void Start()
	{
	}
	
	public  void Update()
	{
		// Only road_[0] and road_[1] move, whatever the array length. E.g. with i = 1, when piece
		// 1 reaches 0, piece 0 goes to 124 and scrolling resumes.
		if (this.road_[this.i].transform.position.x > 0.02f)
		{
			Vector3 position = this.road_[0].transform.position;
			position.x = this.road_[0].transform.position.x - Time.deltaTime * this.speed;
			this.road_[0].transform.position = position;
			position = this.road_[1].transform.position;
			position.x = this.road_[1].transform.position.x - Time.deltaTime * this.speed;
			this.road_[1].transform.position = position;
		}
		else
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
			position.x = 124f;
			this.road_[this.i].transform.position = position;
		}
	}


}
