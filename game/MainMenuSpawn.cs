/*
 * Spawns the cars prefabs in turn at this object's position and rotation, first after one second
 * and then every time seconds, wrapping the index back to zero.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuSpawn : MonoBehaviour {

	public GameObject[] cars;
	public GameObject[] Bikes;
	public float time;
	public int index;
	
	public MainMenuSpawn()
	{
		time=1;
	}
	public void Start () 
	{
		// The method is found by its name string, so renaming sapwn_obj stops the spawning.
		InvokeRepeating("sapwn_obj",1f,time);
		
	}
	
	public void Update ()
	{
		
	}
	
	public virtual void sapwn_obj()
	{
		if(index<cars.Length-1)
			index++;
		else
			index=0;
		Instantiate(cars[index],gameObject.transform.position,gameObject.transform.rotation);
	
	}
}
