using UnityEngine;

public class copter_rotate : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
		// Spins 10000 degrees per second, scaled by frame time.
		transform.RotateAround (gameObject.transform.position, Vector3.up, 10000 * Time.deltaTime);
	}
}
