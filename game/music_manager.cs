using UnityEngine;

public class music_manager : MonoBehaviour {

	// Use this for initialization
	public void Start () 
	{
	
		// A stored 1 (music on), or no saved key, leaves the music audible.
		if (PlayerPrefs.GetInt ("MusicStatus", 1) == 1)
			GetComponent<AudioSource>().mute = false;
		else
			GetComponent<AudioSource>().mute = true;
	}

}
