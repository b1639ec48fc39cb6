/*
 * Adds one to the saved PunchCount, starting from 0 when it is unset, each time a Player-tagged
 * collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class hitcounter : MonoBehaviour
{
	public bool lockTrigger;

	public virtual void Start()
	{
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (!this.lockTrigger)
		{
			// Stays set after any collider's first entry.
			this.lockTrigger = true;
		}

		if (other.gameObject.transform.tag.Equals("Player"))
		{
			int punches = PlayerPrefs.GetInt("PunchCount");
			punches++;
			PlayerPrefs.SetInt("PunchCount", punches);
			Debug.Log("punchhits");
		}
	}
	
	public virtual void Update()
	{
	}
}
