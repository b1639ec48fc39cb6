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
		// Pieces 0 and 1 scroll toward negative x until piece i reaches 0.02; only those two move,
		// so road_ is expected to hold two entries.
		if (this.road_[this.i].transform.position.x > 0.02f)
		{
			float single_ = this.road_[0].transform.position.x - Time.deltaTime * this.speed;
			Vector3 transform_ = this.road_[0].transform.position;
			float num = single_;
			transform_.x = num;
			this.road_[0].transform.position = transform_;
			float single_1 = this.road_[1].transform.position.x - Time.deltaTime * this.speed;
			Vector3 vector3_1 = this.road_[1].transform.position;
			float num1 = single_1;
			vector3_1.x = num1;
			this.road_[1].transform.position = vector3_1;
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
			// The piece that takes over as i is reset to x = 124, which must match the length of
			// one piece for a seamless loop.
			float single_2 = 124f;
			Vector3 transform_1 = this.road_[this.i].transform.position;
			float num2 = single_2;
			transform_1.x = num2;
			this.road_[this.i].transform.position = transform_1;
		}
	}


}
