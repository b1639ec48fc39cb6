/*
 * Finds GameControl by the GameController tag, picks the bike saved under Bike_Num, and destroys
 * this pickup once it is more than distance behind that bike in z.
 */
using UnityEngine;

[System.Serializable]
public class collectGold : MonoBehaviour {
	
	
	public GameObject player;
	
	public float distance; 
	public GameControl gameControl;
	
	public bool lockTrigger;
	
	
	
	public void Start () {
		
		gameControl=(GameControl)(GameObject.FindWithTag("GameController").GetComponent("GameControl"));
		player=gameControl.bikes_[PlayerPrefs.GetInt("Bike_Num",0)];

	}

	public void resetTrigger()
	{
		lockTrigger=false;
	}
	public void Update()
	{
		if(player!=null)
		if(gameObject.transform.position.z<player.transform.position.z-distance)
		{
			Debug.Log("saaad we have gold");
			Destroy (gameObject);
		}
	}
}
