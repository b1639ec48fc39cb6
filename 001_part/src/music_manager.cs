using UnityEngine;

public class music_manager : MonoBehaviour {

	// Use this for initialization
	public void Start () 
	{
	
		// A stored 0, or no saved key, leaves the music audible.
		if (PlayerPrefs.GetInt ("MusicStatus") == 0)
			GetComponent<AudioSource>().mute = false;
		else
			GetComponent<AudioSource>().mute = true;
	}

}
