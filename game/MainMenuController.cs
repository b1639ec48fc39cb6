using UnityEngine;
/*
	MainMenuController -> to control the flow of main menu
	1-> menu selection
	2-> mission unlocking
	3-> mission selecting
*/

public class MainMenuController : MonoBehaviour {
	public static int missionNo;
	public GameObject[] MissionMaps;
	// Use this for initialization
	void Start () {
		// On first run one mission is unlocked. UnloackedMissioin, raised by a won mission, is a
		// count of unlocked maps, not an index.
		if (!PlayerPrefs.HasKey("UnloackedMissioin")) {
			PlayerPrefs.SetInt("UnloackedMissioin",1);
		}
		MissionLevelsLoad();
	}
	//if any mission is completed load all mission
	void MissionLevelsLoad() {
			// This shows MissionMaps[0] through MissionMaps[UnloackedMissioin - 1]; for example, a
			// value of 3 shows the first three. The array must hold at least that many entries or
			// the indexing throws.
			for (int i = 0 ; i < PlayerPrefs.GetInt("UnloackedMissioin");i++){
					MissionMaps[i].SetActive(true);
			}
	}
	
	public void PlayGamePlay() {
		Application.LoadLevel("gameplay_Harley 2");
	}
	
	public void Mission1() {
		missionNo = 1;
		// Each MissionN method saves its number under "selectedMissioin", which the HUD reads, and
		// loads gameplay one second later.
		PlayerPrefs.SetInt("selectedMissioin",1);
		Invoke("PlayGamePlay",1);
	}


	//mission 2
	public void Mission2() {
		
		missionNo = 2;
		PlayerPrefs.SetInt("selectedMissioin",2);
		Invoke("PlayGamePlay",1);
	}
	//mimssion 3
	public void Mission3() {
			missionNo = 3;
		PlayerPrefs.SetInt("selectedMissioin",3);
		Invoke("PlayGamePlay",1);
	}
	//mission 4
	public void Mission4() {
		
		missionNo = 4;
		PlayerPrefs.SetInt("selectedMissioin",4);
		Invoke("PlayGamePlay",1);
	}
	//mission 5
	public void Mission5() {
		
		missionNo = 5;
		PlayerPrefs.SetInt("selectedMissioin",5);
		Invoke("PlayGamePlay",1);
	}
	
	//mission 6
	
	public void Mission6() {
		
		missionNo = 6;
		PlayerPrefs.SetInt("selectedMissioin",6);
		Invoke("PlayGamePlay",1);
	}

	
	//mission 7
	
	public void Mission7() {
		
		missionNo = 7;
		PlayerPrefs.SetInt("selectedMissioin",7);
		Invoke("PlayGamePlay",1);
	}

	

	//mission 8
	
	public void Mission8() {
		
		missionNo = 8;
		PlayerPrefs.SetInt("selectedMissioin",8);
		Invoke("PlayGamePlay",1);
	}
	

	//mission 9
	
	public void Mission9() {
		
		missionNo = 9;
		PlayerPrefs.SetInt("selectedMissioin",9);
		Invoke("PlayGamePlay",1);
	}
	
	//mission 10

	public void Mission10() {
		
		missionNo = 10;
		PlayerPrefs.SetInt("selectedMissioin",10);
		Invoke("PlayGamePlay",1);
	}
	//Path Set
	public void CareerMode() {
		PlayerPrefs.SetInt("selectedMode",0 );
	}
	public void CheckpointMode() {
		PlayerPrefs.SetInt("selectedMode",1 );
	}
	
	public void TimeAttackMode() {
		PlayerPrefs.SetInt("selectedMode",2 );
	}
	
	/// <summary>
	/// The HUD has objectives only for modes 0 to 2. In mode 3 it shows none and counts time up.
	/// </summary>
	public void TeaTimeMode()
	{
			PlayerPrefs.SetInt("selectedMode",3 );
	}
	//Map Assigning
	public void Map1Selected() {
		// Picking any map resets the mission to 1.
		PlayerPrefs.SetInt("selectedMissioin",1);
		PlayerPrefs.SetInt("selectedMap",1);
	}
	
	
	//Map 2
	
	public void Map2Selected() {
		PlayerPrefs.SetInt("selectedMissioin",1);
		PlayerPrefs.SetInt("selectedMap",2);
	}

	
	//map 3
	public void Map3Selected() {
		PlayerPrefs.SetInt("selectedMissioin",1);
		PlayerPrefs.SetInt("selectedMap",3);
	}

	
	//map 4
	
	public void Map4Selected() {
		PlayerPrefs.SetInt("selectedMissioin",1);
		PlayerPrefs.SetInt("selectedMap",4);
	}

	//map 5
	
	public void Map5Selected() {
		PlayerPrefs.SetInt("selectedMissioin",1);
		PlayerPrefs.SetInt("selectedMap",5);
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
