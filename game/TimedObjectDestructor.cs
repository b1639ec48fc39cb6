/*
 * Destroys its GameObject timeOut seconds after Awake, detaching children first when asked so they
 * stay alive.
 */
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour {

	public float    timeOut = 1.0f;
	public bool     detachChildren;
	
	public void    Awake () {
		Invoke ("DestroyNow", timeOut);
		}
		
	public void DestroyNow (){
		if (detachChildren)
			transform.DetachChildren ();
		DestroyObject (gameObject);
		}
		
}
