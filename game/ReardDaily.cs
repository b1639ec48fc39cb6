/*
 * Pays escalating gold and cash rewards from the hours since a timestamp saved in PlayerPrefs, and
 * shows a tick object for each reward day reached. On each enable it pays by elapsed time, or pays
 * the day-one reward on first run. It then restamps the time if a reward was just paid, and
 * re-shows the last ticked day. The PlayerPrefs keys carry this state between runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ReardDaily : MonoBehaviour {

	public string lastDate;

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {
		// With no stored timestamp, the day-one reward is paid at once.
		if (PlayerPrefs.HasKey ("lastDate")) {
			calculateTime ();
		} else {
			DayOneReward ();
		}

		// This runs after the reward check, so a reward paid above (RewardGiven set to 1) restarts
		// the clock; a missing key covers the first run.
		if (PlayerPrefs.GetInt ("RewardGiven") == 1 || !PlayerPrefs.HasKey ("RewardGiven")) {
			LastDate ();
		}
		if (PlayerPrefs.HasKey ("TickDay")) {
			int k = PlayerPrefs.GetInt ("TickDay", 0);
			// k is 0 to 4, so tickArray needs at least five elements.
			tickArray[k].SetActive (true);
			Debug.Log ("ss");
		}
	}
	void LastDate () {
		// Saved as text in the current culture's format, which Convert.ToDateTime parses back
		// later.
		lastDate = string.Empty + DateTime.Now;
		PlayerPrefs.SetString ("lastDate", lastDate);
		PlayerPrefs.SetInt ("RewardGiven", 0);
	}

	void calculateTime () {
		DateTime timeNow = DateTime.Now;
		string tempTime = PlayerPrefs.GetString ("lastDate");
		TimeSpan timeDifference = timeNow - (Convert.ToDateTime(tempTime));
		// The checks are separate ifs, so every threshold passed pays: after 50 hours, days one
		// and two both pay, giving 2 gold and 100 cash, and TickDay ends at 1.
		if (timeDifference.TotalHours > 24) {
			// more than a day passed since last reward
			Debug.Log ("Welcome back, here's a prize for you!");
			DayOneReward ();
			PlayerPrefs.SetInt ("RewardGiven", 1);
		}
		if (timeDifference.TotalHours > 48) {
			// more than a day passed since last reward
			Debug.Log ("Welcome back, here's a prize for you!");
			DayTwoReward ();
			PlayerPrefs.SetInt ("RewardGiven", 1);
		}
		if (timeDifference.TotalHours > 72) {
			// more than a day passed since last reward
			Debug.Log ("Welcome back, here's a prize for you!");
			DayThreeReward ();
			PlayerPrefs.SetInt ("RewardGiven", 1);
		}
		if (timeDifference.TotalHours > 96) {
			// more than a day passed since last reward
			Debug.Log ("Welcome back, here's a prize for you!");
			DayFourReward ();
			PlayerPrefs.SetInt ("RewardGiven", 1);
		}
		if (timeDifference.TotalHours > 120) {
			// more than a day passed since last reward
			Debug.Log ("Welcome back, here's a prize for you!");
			DayFiveReward ();
			PlayerPrefs.SetInt ("RewardGiven", 1);
		} else {
			Debug.Log ("timeDifference!" + timeDifference.Seconds);
		}
	}

	public GameObject[] tickArray;

	void DayOneReward () {
		int gold = PlayerPrefs.GetInt ("Gold");
		gold ++;
		PlayerPrefs.SetInt ("Gold", gold);
		tickArray [0].SetActive (true);
		// Saved so that OnEnable can show this tick again later.
		PlayerPrefs.SetInt ("TickDay", 0);
	}

	void DayTwoReward () {
		int gold = PlayerPrefs.GetInt ("Gold");
		gold ++;
		PlayerPrefs.SetInt ("Gold", gold);
		int cash = PlayerPrefs.GetInt ("Cash");
		cash += 100;
		PlayerPrefs.SetInt ("Cash", cash);
		tickArray [1].SetActive (true);
		PlayerPrefs.SetInt ("TickDay", 1);
	}

	void DayThreeReward () {
		int gold = PlayerPrefs.GetInt ("Gold");
		gold += 2;
		PlayerPrefs.SetInt ("Gold", gold);
		int cash = PlayerPrefs.GetInt ("Cash");
		cash += 200;
		PlayerPrefs.SetInt ("Cash", cash);
		tickArray [2].SetActive (true);
		PlayerPrefs.SetInt ("TickDay", 2);
	}

	void DayFourReward () {
		int gold = PlayerPrefs.GetInt ("Gold");
		gold += 3;
		PlayerPrefs.SetInt ("Gold", gold);
		int cash = PlayerPrefs.GetInt ("Cash");
		cash += 300;
		PlayerPrefs.SetInt ("Cash", cash);
		tickArray [3].SetActive (true);
		PlayerPrefs.SetInt ("TickDay", 3);
	}


	void DayFiveReward () {
		int gold = PlayerPrefs.GetInt ("Gold");
		gold += 4;
		PlayerPrefs.SetInt ("Gold", gold);
		int cash = PlayerPrefs.GetInt ("Cash");
		cash += 400;
		PlayerPrefs.SetInt ("Cash", cash);
		tickArray [4].SetActive (true);
		PlayerPrefs.SetInt ("TickDay", 4);
	}

}
