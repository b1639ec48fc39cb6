using UnityEngine;

public class shadow : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {

		// Copies only x and z, so the shadow keeps its own height; skipped when target is unset.
		if (target) {

			Vector3 position = gameObject.transform.position;
			position.x = target.transform.position.x;
			gameObject.transform.position = position;
			position = gameObject.transform.position;
			position.z = target.transform.position.z;
			gameObject.transform.position = position;
		}
	}
}
