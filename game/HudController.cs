/*
 * Drives the in-game HUD for three play modes, all read from PlayerPrefs. Start picks the
 * objective text and, in mode 2, a countdown from "selectedMode" and "selectedMissioin". Update
 * then advances or counts down timeVal each frame, shows the time-up panel once the countdown runs
 * out, copies PlayerPrefs values into the labels, and fills the progress bar from the distance to
 * the checkpoint. The button handlers pass input on to the player, spawner and game controller
 * through SendMessage, and they swap the pause, lose, win and time-up panels. The static state
 * flags persist across scene reloads, so Start resets them.
 */
using UnityEngine;
/*
	HudController fro game scripts: set value & all mission controls
*/
public class HudController : MonoBehaviour {
	
	/// <summary>
	/// Hidden when the game is lost, won or the time runs out.
	/// </summary>
	public GameObject ref_TopBar;
	public  GameObject	Player;
	/*******************************************
	* Panels Controls
	********************************************/
		public GameObject 	pausePannel;
		public GameObject 	hudPannel;
		public GameObject 	overPannel;
		public GameObject 	timesUpPannel;
		public GameObject 	congratulationsPannel;
		
	/*******************************************
	* Game State Bools
	********************************************/
		public static bool 	pauseBool;
		/// <summary>
		/// These are static, so a value would carry over into a reloaded scene if Start did not
		/// clear it.
		/// </summary>
		public static bool 	gameOverBool;
		public static bool 	gameWinBool;
		
	public static int		MissionTarget;			//Basic target to get till the mission get finished
	/*******************************************
	* Cross Scripts calls
	********************************************/
		public GameObject 	spanController;
		public GameObject 	gameController;
		public GameObject	Checkpoint;
		public UISlider		ProgressBar;
		
	public UILabel  	timeLbl;
	public UILabel  	MissionTaret;
	public float 		time;
	
	public GameObject	gameWinpannel;
	public GameObject	gameLosepannel;
	
	private bool gameWinStopBool;
	/*TOTAL HEAD SHOTS*/
	public static int TotalHeadShots;
	
	public GameObject[] Mission1Enemies;
	public GameObject[] Mission2Enemies;
	public GameObject[] Mission3Enemies;
	public GameObject[] Mission4Enemies;
	public GameObject[] Mission5Enemies;
	public GameObject fINGURE;
	
	
	public UILabel SpeedLabel;
	public UILabel DistanceLabel;
	public UILabel TimeLabel;
	public UILabel PunchLabel;
	public UILabel BulletLabel;
	public UILabel CashLabel;
	public UILabel CashLabel2;
	public UILabel CashLabel3;
	public UILabel CashLabel4;
	public UILabel CashLabel5;
	public UILabel CashLabel6;
	public UILabel CashLabel7;
	public UILabel GoldLabel1;
	public UILabel GoldLabel2;
	public UILabel GoldLabel;
	public UILabel BlueShieldLabel;
	public UILabel MissionLabel; 
	public UILabel MissionLabel2;
	public UILabel zombieLabel;
	/// <summary>
	/// Holds elapsed seconds in every mode except 2. In mode 2 it holds the seconds left, counting
	/// down from the limit Start sets.
	/// </summary>
	public float timeVal;
	public UILabel nosVal;
	/// <summary>
	/// Set by the CountCheckPoint message and shown in CashLabel. Its parity chooses the
	/// progress-bar branch in Update.
	/// </summary>
	public int checkPointCounter;
	
	void Start () {
		// Clears the fire-button latch so the first shot of this scene can set it again.
		PlayerPrefs.SetInt("NosX",0);
		gameWinStopBool = false;	
		pauseBool 		= false;
		gameOverBool 	= false;
		gameWinBool 	= false;
		TotalHeadShots 	=0;
		 
			checkPointCounter = 0;
		FindMissionTargets();
		LoadGameData();
		
		// Player and Checkpoint are looked up one second after Start, not at once. Until
		// Checkpoint is found, the progress-bar block in Update does nothing.
		Invoke("PlayerAssigns",1f);
		

// Mode 0 has objectives for missions 1 to 10, and modes 1 and 2 for missions 1 to 5. Any other
// mode, such as the 3 set by the main menu's TeaTimeMode, or any other mission number leaves both
// labels with their scene text.
switch (PlayerPrefs.GetInt("selectedMode"))
		{
			case 0:
			
 if (PlayerPrefs.GetInt("selectedMissioin") == 1) {
				MissionLabel2.text = "Mission 1 Objective";
				MissionLabel.text =  " * Clear One checkpoint ! ";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 2) {
				MissionLabel2.text = "Mission 2 Objective";
				MissionLabel.text =  "* Collect 5 Gold Coins \n * Hit 2 cars/bikers";
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 3) {
				MissionLabel2.text = "Mission 3 Objective";
				MissionLabel.text =  "* Hit/Punch 3 bikers \n * Collect 3 Gold Coins";
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 4) {
				MissionLabel2.text = "Mission 4 Objective";
				MissionLabel.text = "* Collect 5 blue plates \n * Shoot 5 Bikers";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 5 ) {
				MissionLabel2.text = "Mission 5 Objective";
				MissionLabel.text = "* Hit 1 Heli Down \n * Shoot 5 Bikers";
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 6) {
				MissionLabel2.text = "Mission 6 Objective";
				MissionLabel.text = "* Kick/Punch 5 bikers \n * Shoot 5 Bikers";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 7) {
				MissionLabel2.text = "Mission 7 Objective";
				MissionLabel.text = "* Kick/Punch 7 bikers \n * Shoot 7 Bikers";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 8) {
				MissionLabel2.text = "Mission 8 Objective";
				MissionLabel.text = "* Shoot 2 Zombies \n * Shoot Or Punch 5 Bikers";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 9) {
				MissionLabel2.text = "Mission 9 Objective";
				MissionLabel.text = "* Shoot 2 Zombies \n * Shoot  10 Bikers \n * Punch 10 Bikers";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 10) {
				MissionLabel2.text = "Mission 10 Objective";
				MissionLabel.text = "* Shoot 2 Heli \n * Shoot  10 Bikers \n * Punch 10 Bikers";
			}
break;
			case 1:
				 if (PlayerPrefs.GetInt("selectedMissioin") == 1) {
				MissionLabel2.text = "Mission 1 Objective";
				MissionLabel.text =  " * Clear One checkpoint ! ";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 2) {
				MissionLabel2.text = "Mission 2 Objective";
				MissionLabel.text =  " * Clear Two checkpoints ! ";
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 3) {
				MissionLabel2.text = "Mission 3 Objective";
				MissionLabel.text =  " * Clear Three checkpoints ! ";
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 4) {
				MissionLabel2.text = "Mission 4 Objective";
				MissionLabel.text = " * Clear FOUR checkpoints ! ";
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 5 ) {
				MissionLabel2.text = "Mission 5 Objective";
				MissionLabel.text = " * Clear FIVE checkpoints ! ";
			}
			break;
			case 2:


if (PlayerPrefs.GetInt("selectedMissioin") == 1) {
				MissionLabel2.text = "Mission 1 Objective";
				MissionLabel.text =  " * Clear One checkpoint in 50 seconds ! ";
				// Sets the countdown in seconds. For example, mission 3 starts with 150 seconds,
				// which Update then subtracts Time.deltaTime from.
				timeVal = 50;
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 2) {
				MissionLabel2.text = "Mission 2 Objective";
				MissionLabel.text =  " * Clear TWO checkpoint in 100 seconds ! ";
				timeVal = 100;
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 3) {
				MissionLabel2.text = "Mission 3 Objective";
				MissionLabel.text =  " * Clear Three checkpoint in 150 seconds ! ";
				timeVal = 150;
			}  else if (PlayerPrefs.GetInt("selectedMissioin") == 4) {
				MissionLabel2.text = "Mission 4 Objective";
				MissionLabel.text = " * Clear four checkpoint in 200 seconds ! ";
				timeVal = 200;
			} else if (PlayerPrefs.GetInt("selectedMissioin") == 5 ) {
				MissionLabel2.text = "Mission 5 Objective";
				MissionLabel.text = " * Clear four checkpoint in 255 seconds ! ";
				timeVal = 255;
			}
			break;
		}
		
		
	
		
		
		
	}
	
	void PlayerAssigns() {
		Player = GameObject.FindGameObjectWithTag("Player");
		// If no object named Checkpoint exists, the field keeps its earlier value.
		if (GameObject.Find("Checkpoint")) {
			Checkpoint = GameObject.Find("Checkpoint");
		}
	}
	
	/*************************************************************************
	* Finger Tap short codes 
	**************************************************************************/
		void CountCheckPoint(int count)
		{
			// Overwrites the counter with the value sent rather than adding to it.
			checkPointCounter = count;
			
		}
		
		void NosOn()
		{
			// SendMessage with default options reports an error if nothing on the player handles
			// this message.
			Player.gameObject.SendMessage("NitroOnButton");
		}
		
		void NosOff()
		{
			Player.gameObject.SendMessage("NitroOffButton");
		}
		
		void StuntButtonOn()
		{
			Player.gameObject.SendMessage("StuntButtonOn"); 
		}
		
		void StuntButtonOff() {
			Player.gameObject.SendMessage("StuntButtonOff");
		}
		void hideMissionObjective() {
			MissionLabel.gameObject.SetActive(false);
		}
		/*************************************************************************
		* Button click Methods with events 
		**************************************************************************/
		void PauseButton()
		{
			// Time.timeScale is not changed here. The pause is signalled only through the static
			// pauseBool.
			pausePannel.SetActive(true);
			hudPannel.SetActive(false);
			pauseBool = true;
			
			// Needs an active object named GameObjectRise in the scene, since GameObject.Find
			// returns null otherwise.
			GameObject.Find("GameObjectRise").SendMessage("callInterstial");
			Debug.Log("Game Paused");
		}
		
		void ResumeButton()
		{
			
			hudPannel.SetActive(true);
			pausePannel.SetActive(false);
			pauseBool = false;
		}
		//GameOver
		void GameOver()
		{
			// Swaps the HUD for the lose panel. It does not set gameOverBool.
			ref_TopBar.SetActive(false);
			hudPannel.SetActive(false);
			gameLosepannel.SetActive(true);
			
			GameObject.Find("GameObjectRise").SendMessage("callInterstial");
			
			Debug.Log("Game over");
		}
		
		//Congratulation
		void Congratulations()
		{
			ref_TopBar.SetActive(false);
			hudPannel.SetActive(false);
			congratulationsPannel.SetActive(true);
			// Deactivates the player and then adds one Gold to the saved total each time it runs.
			Player.SetActive(false);
			
			GameObject.Find("GameObjectRise").SendMessage("callInterstial");
			Debug.Log("Game Win");
			
			int gold = PlayerPrefs.GetInt("Gold");
			gold++;
			PlayerPrefs.SetInt("Gold",gold);
		}
		
		void MissionCompletepannel() {
			ref_TopBar.SetActive(false);
			congratulationsPannel.SetActive(false);
			// Replaces the congratulations panel with the mission-complete panel.
			gameWinpannel.SetActive(true);
		}
		//Retry 
		void RetryButton()
		{
			// Restores normal time before reloading, because the time-up path sets Time.timeScale
			// to 0.
			Time.timeScale = 1;
			Application.LoadLevel("Hud");
		}
		
		void MainMenuButton()
		{
			Time.timeScale = 1;
			Application.LoadLevel("Main");
		}
		void NextMission()
		{
			// Moves to the next mission by saving it and asking the game controller to reload. In
			// mode 0, mission 10 wraps to 1. In modes 1 and 2, mission 5 stays saved as it is and
			// no reload is sent.
			int mission = 1;
				switch (PlayerPrefs.GetInt("selectedMode", 0))
				{
					case 0:
					{
						mission = PlayerPrefs.GetInt("selectedMissioin");
						 
						if (mission < 10) 
						{
							mission++;
						
							PlayerPrefs.SetInt("selectedMissioin", mission);
						
							gameController.SendMessage("RetryButton");
						}  else {
							 mission = 1;
						
							PlayerPrefs.SetInt("selectedMissioin", mission);
						
							gameController.SendMessage("RetryButton");
						}
				
						
					}
				
					break;
					case 1:
					{
						mission = PlayerPrefs.GetInt("selectedMissioin");
						 
						if (mission < 5) 
						{
							mission++;
						
							PlayerPrefs.SetInt("selectedMissioin", mission);
						
							gameController.SendMessage("RetryButton");
					
						}
					}
					break;
					case 2:
					{
						mission = PlayerPrefs.GetInt("selectedMissioin");
						 
						if (mission < 5)
						{
							mission++;
						
							PlayerPrefs.SetInt("selectedMissioin", mission);
						
							gameController.SendMessage("RetryButton");
						}
					}
					break;
				}
				
				
		}
		
		void CallMe() {
			// Runs 3.5 seconds after a shot and reopens the fire-button latch.
			PlayerPrefs.SetInt("NosX",0);
			Debug.Log("Gotit)");
		}
		//Bind Event
		void fireButton()
		{
			// Every press fires. Only a press while NosX is 0 sets it to 1 and schedules CallMe.
			// For example, presses at 0 s and 2 s schedule one CallMe, at 3.5 s.
			Player.SendMessage("FireMe");
			if (PlayerPrefs.GetInt("NosX",0) == 0) {
				PlayerPrefs.SetInt("NosX",1);
				Invoke("CallMe",3.5f );
			}
		}
		
		void punchButton()
		{
			Player.SendMessage("PunchButton");
		}
		
		void kickButton()
		{
			Player.SendMessage("KickButton");
		}
		
		void stuntButton()
		{
			Player.SendMessage("StuntBike");
		}
		//called when value changes
		
		void CoinsCollect(int val)
		{
			// Shows the value it is sent as it is. It does not add to a total.
			GoldLabel.text = "" + val;
		}
		
		void blueShieldCollect(int val) 
		{
			BlueShieldLabel.text = "" +val;
		}
		void ContinueWork() {
			// Brings the player back after a loss. It clears the GameOver flag, restores time and
			// the HUD, resets the player and spawner, and moves the player 50 units along local z.
			PlayerPrefs.SetInt("GameOver",0);
			Time.timeScale = 1;
			hudPannel.SetActive(true);
		 	gameLosepannel.SetActive(false);
			Player.SendMessage("ResetGame");
			spanController.SendMessage("ResetSpan");
			
			Player.transform.localPosition = new Vector3(Player.transform.localPosition.x , Player.transform.localPosition.y, Player.transform.localPosition.z + 50);
			
			// ResetFunction is sent now and again two seconds later through CallAgain.
			gameController.SendMessage("ResetFunction");
			Invoke("CallAgain",2);
		}
		
		void CallAgain(){
			
			gameController.SendMessage("ResetFunction");
			
		}
		/*
			Mission Updates process
				**FindMission target ;
				**Save Data
		*/
		
		void FindMissionTargets() {
		
		}
		
		
		
		
		void LoadGameData() {
			
		}
		void ResetWithFive(){
			// Continuing costs 2 Gold. With fewer than 2, nothing changes and the time-up panel
			// stays up.
			int gold = PlayerPrefs.GetInt("Gold");
            if (gold >= 2)
            {
                gold = gold - 2;
                PlayerPrefs.SetInt("Gold", gold);
			
			Time.timeScale = 1;
			// Adds 10 seconds and clears onceBoolOver, so the countdown can reach zero and trigger
			// again.
			timeVal = timeVal +10;
			timesUpPannel.SetActive(false);
			hudPannel.SetActive(true);
			onceBoolOver = false;
			GameObject.Find("GameController").SendMessage("ShowComponent");
            }        
		}
		
		
		void RestTimer() {
			// Does the same as ResetWithFive but costs no Gold.
			Time.timeScale = 1;
			timeVal = timeVal +10;
			timesUpPannel.SetActive(false);
			hudPannel.SetActive(true);
			onceBoolOver = false;
			GameObject.Find("GameController").SendMessage("ShowComponent");
			Debug.Log("Over");
		}
		/// <summary>
		/// Latch that keeps the time-up sequence from running more than once until a timer reset
		/// clears it.
		/// </summary>
		bool onceBoolOver;
		void Update() {
			
			
	// While "GameStart" is not 1, timeVal is frozen in every mode.
	if (PlayerPrefs.GetInt("GameStart") == 1 && PlayerPrefs.GetInt("selectedMode") != 2) {
				timeVal = timeVal + Time.deltaTime;
			} else if (PlayerPrefs.GetInt("GameStart") == 1) {
				// When timeVal is 0.01 and deltaTime is 0.02, it drops to -0.01 on that frame, and
				// time-up fires on the next frame.
				if (timeVal > 0)
					timeVal = timeVal -Time.deltaTime;
				else if (!onceBoolOver) {
					onceBoolOver =true;
					// Setting Time.timeScale to 0 makes Time.deltaTime 0, which also stops the
					// timer.
					Time.timeScale =0;
					ref_TopBar.SetActive(false);
					timesUpPannel.SetActive(true);
					hudPannel.SetActive(false);
					Debug.Log("Over");
					
					// ShowComponent in ResetWithFive and RestTimer reverses this.
					GameObject.Find("GameController").SendMessage("HideComponent");
					
					GameObject.Find("GameObjectRise").SendMessage("callInterstial");
				}
				}
			// The labels are refreshed every frame from PlayerPrefs, so other scripts change the
			// HUD by writing those keys.
			SpeedLabel.text = ""+PlayerPrefs.GetString("SpeedVal");
			DistanceLabel.text = ""+PlayerPrefs.GetString("DistanceVal");
			// Rounded to whole seconds before display.
			TimeLabel.text = ""+ Mathf.Round(timeVal) + "M/S";
			PunchLabel.text = ""+PlayerPrefs.GetInt("PunchCount");
			BulletLabel.text = ""+PlayerPrefs.GetInt("HitsCount");
			CashLabel.text = ""+checkPointCounter;
			CashLabel2.text = ""+PlayerPrefs.GetInt("Cash");
			CashLabel3.text = "" +PlayerPrefs.GetInt("Cash");
			CashLabel4.text = "" +PlayerPrefs.GetInt("Cash");
			CashLabel5.text = "" +PlayerPrefs.GetInt("Cash");
			CashLabel6.text = "" +PlayerPrefs.GetInt("Cash");
			CashLabel7.text = "" +PlayerPrefs.GetInt("Cash");
			zombieLabel.text = "" +PlayerPrefs.GetInt("Zombie");
			nosVal.text = "" + PlayerPrefs.GetString("Nos");
			GoldLabel1.text = "" +PlayerPrefs.GetInt("Gold");
			GoldLabel2.text = "" + PlayerPrefs.GetInt("Gold");
				//Update Progress Bar
				if (Checkpoint != null) {
					 	 // Player must be set by now, since its transform is read here.
					 	 float distance = Vector3.Distance(Checkpoint.transform.position, Player.transform.position);
						// The distance is turned into a share of 3721 and then into a fill, 1
						// minus that share. For example, a distance of 1000 gives 0.731255,
						// rounded to 0.73, and a distance of 0 gives a full bar.
						float val =  (distance / 3721f) * 100;
						if (checkPointCounter % 2 == 0) {
							val = 1 - (val / 100f);	
						} else {
							val = 1 - (val / 100f);
						}
						float xVal = (float) System.Math.Round(val , 2);
						ProgressBar.value =xVal;	
				}
			}
		
}
