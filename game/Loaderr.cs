using UnityEngine;

/// <summary>
/// Adding this component has no effect, since every method body is empty.
/// </summary>
public class Loaderr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void Load() {
	}
	// Update is called once per frame
	void Update () {
	
	}
}
