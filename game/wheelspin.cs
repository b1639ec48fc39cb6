using UnityEngine;

/// <summary>
/// Spins a wheel mesh to match the WheelCollider on the same object.
/// </summary>
[System.Serializable]
public class wheelspin : MonoBehaviour {
	
	public Transform wheelTransform;
	
	public WheelCollider wheelCollider;
	
	// Use this for initialization
	public void Start () {
		
		wheelCollider = (WheelCollider) gameObject.GetComponent(typeof(WheelCollider));
	
	}
	
	// Update is called once per frame
	public void Update () {
		
		// rpm/60 gives turns per second, times -360 degrees per turn, times frame time; 60 rpm
		// turns 360 degrees per second.
		wheelTransform.Rotate(0f,0f, wheelCollider.rpm/60*-360* Time.deltaTime,Space.Self);

		
	}
}
