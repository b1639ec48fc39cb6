/*
 * Each frame moves this object along z to stay distance ahead of the bike picked by the saved
 * Bike_Num index, default 0; x and y stay put.
 */
using UnityEngine;

[System.Serializable]
public class Mountains_Distance : MonoBehaviour {
	
	public GameObject player;
		
	public float distance; 
	
	public GameControl gameControl;
	
	public void Start () {
		
		player=gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num",0)];
	
	}
	public void Update()
	{
		float new_pos=player.transform.position.z+distance;
			
		Vector3 newPos=gameObject.transform.position; newPos.z=new_pos; gameObject.transform.position=newPos;
		
	}
}
