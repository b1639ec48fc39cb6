/*
 * After start, waits one second, then loads the bike_select scene.
 */
using UnityEngine;

/*
	Simple loading Script
*/
public class LoadMain : MonoBehaviour {

	void Start () {
		Invoke("CallMain",1);
	}
	
	
	void CallMain() {
		Application.LoadLevel("bike_select");
	}
}
