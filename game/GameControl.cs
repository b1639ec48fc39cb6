/*
 * Runs one play session. Start resets per-run PlayerPrefs counters, enables the chosen bike and
 * points the camera at it. OnGUI shows the start buttons until a press writes GameStart, and
 * Update then sees that value and leaves the intro. Pickup and hit methods raise counters on this
 * component and push the totals to the HUD object. Each Update, while not paused or over, tests
 * those counters and PlayerPrefs values against the selected mode and mission, and calls WinGame
 * once. Pause, game over and win stop play by setting Time.timeScale to 0, and the pause and
 * game-over buttons that resume, retry or load a menu set it back to 1.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;


[Serializable]
public class GameControl : MonoBehaviour
{    
    public GameObject HUD ;
    public GameObject TopBar ;
    public GameObject spawnpoint;
	public bool gameOver;
	public bool gameWin;
	public GameObject[] bikes_;
	public bool gameOverCall;
	public SmoothFollow cam_;
	public bool pause_;
	/// <summary>
	/// Virtual screen size that every OnGUI rectangle is laid out in; AutoResize scales it to the
	/// real screen each GUI pass.
	/// </summary>
	public int Swidth = 1280;
	public int Sheight = 800;
	
	public Texture pause_bg;
	public Texture gameover_bg;
	public Texture gameWin_bg;
	
	public GUIStyle pause_btn;
	public GUIStyle cash_; 
	public int hits_;
	public GUIStyle hit_Count;
	public GUIStyle menu_btn;
	public GUIStyle menu_btn_reward;
	public GUIStyle retry_btn;
	public GUIStyle resume_btn;
	public Texture lb_tex;
	public GUIStyle yes_btn;
	public GUIStyle no_btn;
	
	public GameObject objsound_;
	public GUIStyle textStyle;
	public GUIStyle text_Style;
	public GUIStyle HeadertextStyle;
	public GUIStyle Centertext_Style;

	public bool play_signin;
    /// <summary>
    /// Latches the game-over time freeze in OnGUI so it happens on one frame only; ResetFunction
    /// clears it.
    /// </summary>
    public bool once_over;
    public bool gamePlay;
    public int selectedMission;
    public int  missionTarget;
	public string en_ = "null";
    /// <summary>
    /// Set just before WinGame is called, so the per-frame mission checks in Update can fire
    /// WinGame only once per run.
    /// </summary>
    public bool winOnce;
    public GUIStyle Fingure_btn;
    public GUIStyle Fingure_btn2;
   

    /// <summary>
    /// Latches once Update has seen GameStart set to 1, so RemoveIntro is called a single time.
    /// </summary>
    public bool onceTrueStart;
    /// <summary>
    /// Counters raised by the pickup and hit methods below and compared against mission thresholds
    /// in Update.
    /// </summary>
    public int checkpointCount;
    public int blueShieldCount;
    public GameObject HudController;
    public int countCoins;
    public int heliHitCoins;
    public int zombieHitCoins;
    public GameObject heliWork;
    public GameObject UnlockAchivments;
    public bool onceBool, boolWinOnce;

    public virtual void Start() {
        // Zeroing Zombie and PunchCount stops counts stored by an earlier run from meeting this
        // run's mission checks, and GameStart at 0 makes the intro buttons show again.
        PlayerPrefs.SetInt("Zombie", 0);
        PlayerPrefs.SetInt("PunchCount", 0);
        boolWinOnce = false;
		gameOverCall = false;
        onceTrueStart = false;
		PlayerPrefs.SetInt("GameStart",0);
		PlayerPrefs.SetInt("GameOver",0);
		// Bike_Num must be a valid index into bikes_; GameOver_popup uses the same index to read
		// the score distance.
		bikes_[PlayerPrefs.GetInt("Bike_Num")].active = true;
		cam_.target = bikes_[PlayerPrefs.GetInt("Bike_Num")].transform;

		// HitsCount is zeroed only when the key already exists; when it is absent, GetInt in
		// Update returns 0 anyway.
		if(PlayerPrefs.HasKey("HitsCount"))
			PlayerPrefs.SetInt("HitsCount", 0);
	
        // Maps 1 to 6 set missionTarget in steps from 70 to 200; any other value leaves the
        // serialized value in place.
        int val = PlayerPrefs.GetInt("selectedMap");
        if (val == 1)
        {
            missionTarget = 70;
        }
        else if (val == 2)
        {
            missionTarget = 100;
        }
        else if (val == 3)
        {
            missionTarget = 125;
        }
        else if (val == 4)
        {
            missionTarget = 150;
        }
        else if (val == 5)
        {
            missionTarget = 175;
        }
        else if (val == 6)
        {
            missionTarget = 200;
        }
        winOnce = false;

	}
	/// <summary>
	/// Needs an object tagged Player that carries BikeControlMain; disabling the component stops
	/// its updates without deactivating the bike.
	/// </summary>
	public virtual void HideComponent()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<BikeControlMain>().enabled =  false;
	}
	public virtual void ShowComponent()
	{
		GameObject.FindGameObjectWithTag("Player").GetComponent<BikeControlMain>().enabled =  true;
	}

    /// <summary>
    /// Each pickup adds one and sends the new total through SendMessage, so the HUD handler
    /// receives the running count, not a delta. The mode 0 checks for missions 2 and 3 read
    /// countCoins.
    /// </summary>
    public virtual void coinColleted() {
		 countCoins +=1;
          HudController.SendMessage("CoinsCollect", countCoins);
    }
	
    public virtual void CheckPointCounter() 
	{
		checkpointCount += 1;
		HudController.SendMessage("CountCheckPoint", checkpointCount);
		Debug.Log("Checkpoint:" + checkpointCount);
    }
    /// <summary>
    /// Kept only on this component; missions 5 and 10 in mode 0 read it.
    /// </summary>
    public virtual void HeliHitCounter()
    {
        heliHitCoins += 1;
        Debug.Log("heliHitCoins:" + heliHitCoins);
    }
    /// <summary>
    /// The total is mirrored into PlayerPrefs Zombie after each hit, and Start resets that key to
    /// 0. Missions 8 and 9 read the field.
    /// </summary>
    public virtual void ZombieHitCounter()
    {
        zombieHitCoins += 1;
        PlayerPrefs.SetInt("Zombie", zombieHitCoins);
        Debug.Log("heliHitCoins:" + zombieHitCoins);
    }

    /// <summary>
    /// Mission 4 in mode 0 needs at least three of these.
    /// </summary>
    public virtual void blueShieldPointCounter() {
        blueShieldCount += 1;
        HudController.SendMessage("blueShieldCollect",blueShieldCount);
       Debug.Log("Checkpoint:" + blueShieldCount);
    }
    /// <summary>
    /// Clearing once_over lets OnGUI freeze time again on the next game over.
    /// </summary>
    public virtual void ResetFunction() {
        gameOver = false;
        gameOverCall = false;
        once_over = false;
		Debug.Log("Reseted");
    }

    // Function when game is WIN
	public virtual void WinGame() {
        // Time.timeScale 0 halts physics and time-scaled updates until a button sets it back to 1.
        HudController.SendMessage("Congratulations");
        PlayerPrefs.SetInt("HitsCount", 100);
        gameWin = true;
		Time.timeScale = 0;
	}

	/// <summary>
	/// Shows TopBar again, which PauseButton hides; the Escape toggle in Update changes neither
	/// bar.
	/// </summary>
	public virtual void ResumeButton()
	{
		Time.timeScale = 1;			
		pause_ = false;
        TopBar.gameObject.SetActive(true);
	}
	public virtual void RetryButton()
	{
		Time.timeScale = 1;			
		// Reloading the scene rebuilds this component, so Start resets the counters and flags.
		Application.LoadLevel(Application.loadedLevelName);
	}
	public virtual void MainMenu()
	{
		Time.timeScale = 1;			
		// The pause menu goes to bike_select, while the game-over menu button loads Main.
		Application.LoadLevel("bike_select");
	}
	public virtual void Update()
	{		
        // GameStart is written by the start buttons in OnGUI; seeing it here sets gamePlay, so the
        // buttons disappear on the next GUI pass.
        if (!onceTrueStart) {
            if (PlayerPrefs.GetInt("GameStart") == 1) {
                onceTrueStart = true;
                RemoveIntro();
            }
        }
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape toggles pause only while the game is neither over nor won. Once gameOver or
			// gameWin is set, it can still unpause a paused game but never pauses a new one.
			if(!pause_ && !gameOver && !gameWin)
			{
				pause_ = true;
				Time.timeScale = 0;	
			}
			else if(pause_)
			{
				pause_ = false;
				Time.timeScale = 1;	
			}
		}

		// The mission checks are skipped while paused or after game over. gameWin does not stop
		// them, but winOnce blocks a second win.
		if (!pause_ && !gameOver ) {
            // Mode 0 pairs a pickup counter with HitsCount and PunchCount. Missions 2 to 5 and 8
            // accept either of the two at the threshold, missions 6, 7, 9 and 10 need both, and
            // mission 1 needs only one checkpoint.
            if (PlayerPrefs.GetInt("selectedMode") == 0) {

                if (PlayerPrefs.GetInt("selectedMissioin").Equals(10) && this.heliHitCoins >= 2
                    && PlayerPrefs.GetInt("HitsCount") >= 10 && PlayerPrefs.GetInt("PunchCount") >= 10 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
					   
                    // Stores the selected mission number only when it is at least the stored
                    // unlock value. For example, selecting 10 with 7 stored writes 10, and
                    // selecting 3 with 7 stored leaves 7.
                    if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 10);
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(9) && this.zombieHitCoins >= 2
                   && PlayerPrefs.GetInt("HitsCount") >= 10 && PlayerPrefs.GetInt("PunchCount") >= 10 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                    if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 9);
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(8) && this.zombieHitCoins >= 2)
                {
                    if (PlayerPrefs.GetInt("HitsCount") >= 5 || PlayerPrefs.GetInt("PunchCount") >= 5)
                        if (!this.winOnce) {
                            winOnce = true;
                            this.WinGame();
                            if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 8);
                        }
                }

                if (PlayerPrefs.GetInt("selectedMissioin").Equals(7) && PlayerPrefs.GetInt("HitsCount") >= 7 
                    && PlayerPrefs.GetInt("PunchCount") >= 7 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                    if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 7);
                }

                if (PlayerPrefs.GetInt("selectedMissioin").Equals(6) && PlayerPrefs.GetInt("HitsCount") >= 5 
                    && PlayerPrefs.GetInt("PunchCount") >= 5 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                    if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 6);
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(5) && this.heliHitCoins >= 1) {
                    if (PlayerPrefs.GetInt("HitsCount") >= 5 || PlayerPrefs.GetInt("PunchCount") >= 5)
                        if (!this.winOnce) {
                            winOnce = true;
                            this.WinGame();
                            if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 5);
                        }
                }

                if (PlayerPrefs.GetInt("selectedMissioin").Equals(4) && this.blueShieldCount >= 3) {
                    if (PlayerPrefs.GetInt("HitsCount") >= 5 || PlayerPrefs.GetInt("PunchCount") >= 5)
                        if (!this.winOnce) {
                            winOnce = true;
                            this.WinGame();
                            if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 4);
                        }
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(3) && this.countCoins >= 3)
                {
                    if (PlayerPrefs.GetInt("HitsCount") >= 3 || PlayerPrefs.GetInt("PunchCount") >= 3)
                        if (!this.winOnce) {
                            winOnce = true;
                            this.WinGame();
                            if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 3);
                        }
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(2) && this.countCoins >= 5)
                {
                    if (PlayerPrefs.GetInt("HitsCount") >= 2 || PlayerPrefs.GetInt("PunchCount") >= 2)
                        if (!this.winOnce) {
                            winOnce = true;
                            this.WinGame();
                            if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 2);
                        }
                }
                // This is an equality test, so the win fires on a frame where checkpointCount is
                // exactly 1.
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(1) && this.checkpointCount == 1 && !this.winOnce)
                {
                    winOnce = true;
                    this.WinGame();
                    if (PlayerPrefs.GetInt("selectedMissioin") >= PlayerPrefs.GetInt("UnloackedMissioin")) PlayerPrefs.SetInt("UnloackedMissioin", 1);
                }

            }
            else if (PlayerPrefs.GetInt("selectedMode") == 1) {
                // Modes 1 and 2 share one rule: mission n, for n from 1 to 5, wins when
                // checkpointCount equals n. No unlock value is written.
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(1) && this.checkpointCount == 1 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(2) && this.checkpointCount == 2 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(3) && this.checkpointCount == 3 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(4) && this.checkpointCount == 4 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(5) && this.checkpointCount == 5 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }

            } else if (PlayerPrefs.GetInt("selectedMode") == 2) {
                // Same checkpoint rule as mode 1.
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(1) && this.checkpointCount == 1 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(2) && this.checkpointCount == 2 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(3) && this.checkpointCount == 3 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(4) && this.checkpointCount == 4 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
                if (PlayerPrefs.GetInt("selectedMissioin").Equals(5) && this.checkpointCount == 5 && !this.winOnce) {
                    winOnce = true;
                    this.WinGame();
                }
            }
        }
      
	}
    // exceute if gameOver
	public virtual void GameOver()
	{	
		// Only sets the flag. OnGUI draws the game-over popup from it and freezes time on the
		// first such frame.
		gameOver = true;
		Debug.Log("call over here");
	}
	public virtual void PauseButton()
	{
		// Hides TopBar while paused; ResumeButton shows it again.
		pause_ = true;
		Time.timeScale = 0;				
        TopBar.gameObject.SetActive(false);
	}
	public virtual void RemoveIntro()
	{
		gamePlay = true;
	}
	public virtual void OnGUI()
	{
		// The GUI matrix is rebuilt on every OnGUI call, so all rectangles below are in Swidth by
		// Sheight units.
		AutoResize(Swidth,Sheight);
		if(!gamePlay )
		{
            // Both start buttons run the same steps. Writing GameStart lets Update set gamePlay,
            // which removes these buttons.
            if (GUI.Button(new Rect(Swidth / 2 - 50, Sheight / 2 + 50, 217, 103), "", Fingure_btn)) {
                PlayerPrefs.SetInt("GameStart", 1);
                spawnpoint.SendMessage("StartSpannning");
                HudController.SendMessage("hideMissionObjective");
                HUD.SetActive(true);
                TopBar.SetActive(true);
                // Missions 5, 9 and 10 of mode 0 also turn on heliWork.
                if (PlayerPrefs.GetInt("selectedMode") == 0) {
                    int missionC = PlayerPrefs.GetInt("selectedMissioin");
                    if (missionC == 5)
                        heliWork.SetActive(true);
                    if (missionC == 9)
                        heliWork.SetActive(true);
                    if (missionC == 10)
                        heliWork.SetActive(true);
                }
            }
            // A second, wider hit area for the same start action.
            if (GUI.Button(new Rect(Swidth / 2 - 155, Sheight / 2 + 150, 350, 50), "", Fingure_btn2)) {
                PlayerPrefs.SetInt("GameStart", 1);
                spawnpoint.SendMessage("StartSpannning");
                HudController.SendMessage("hideMissionObjective");
                HUD.SetActive(true);
                TopBar.SetActive(true);
                if (PlayerPrefs.GetInt("selectedMode") == 0) {
                    int missionC = PlayerPrefs.GetInt("selectedMissioin");
                    if (missionC == 5)
                        heliWork.SetActive(true);
                    if (missionC == 9)
                        heliWork.SetActive(true);
                    if (missionC == 10)
                        heliWork.SetActive(true);
                }
            }
        }

		if(pause_)
			PausePopUp();
		if(gameOver)
			GameOver_popup();
		
		// once_over makes this freeze apply once per game over (ResetFunction clears it). Later
		// frames do not re-assert timeScale, so Resume or Retry can change it.
		if(gameOver && !once_over) {
			once_over = true;
			Time.timeScale = 0;	
		}
	}


	public virtual void LeaderBoard_PopUp()
	{  
		// Draws the texture centred at its own pixel size, then the stored HighScore with no
		// decimals. Both buttons only clear play_signin.
		GUI.DrawTexture(new Rect(Swidth/2-lb_tex.width/2,Sheight/2-lb_tex.height/2,lb_tex.width,lb_tex.height),lb_tex);
		GUI.Label(new Rect(Swidth/2 - 125,Sheight/2,300,100),string.Empty +  PlayerPrefs.GetFloat("HighScore",0).ToString("F0") + " km",text_Style);
		
		if(GUI.Button(new Rect(Swidth/2-159 - 40,Sheight/2+80,159,127),"",yes_btn))
   		{
			play_signin = false ;
		}
		if(GUI.Button(new Rect(Swidth/2 + 40,Sheight/2+80,159,127),"",no_btn))
		{
			play_signin = false ;
		}
	}
	public virtual void PausePopUp()
	{
		// Three 118-wide buttons: retry at Swidth/2 - 59 is centred, with resume to its left and
		// menu to its right.
		GUI.DrawTexture(new Rect(Swidth/2-pause_bg.width/2,Sheight/2-pause_bg.height/2,pause_bg.width,pause_bg.height),pause_bg);
		if(GUI.Button(new Rect(Swidth/2 - 250,Sheight/2 + 120,118,134),"",resume_btn))
		{
			ResumeButton();
		}
		if(GUI.Button(new Rect(Swidth/2 - 59,Sheight/2 + 120,118,134),"",retry_btn))
		{
			RetryButton();
		}
		if(GUI.Button(new Rect(Swidth/2 + 132,Sheight/2 + 120,118,134),"",menu_btn))
		{
			MainMenu();
		}
    }
	public virtual void GameOver_popup()
	{
		GUI.DrawTexture(new Rect(Swidth/2-gameover_bg.width/2,Sheight/2-gameover_bg.height/2,gameover_bg.width,gameover_bg.height),gameover_bg);	
		// The score is the bike's z position divided by 200, so a z of 3000 shows as 15 km.
		// HighScore is only read in this class, never written.
		float distance = bikes_[PlayerPrefs.GetInt("Bike_Num")].transform.position.z /200;
		GUI.Label(new Rect(Swidth/2-250,Sheight/2+20,300,100),"Score      : " + distance.ToString("F0") + " km",textStyle);
		GUI.Label(new Rect(Swidth/2-250,Sheight/2+70,300,100),"High Score : " + (PlayerPrefs.GetFloat("HighScore",0)).ToString("F0") + " km",textStyle);						
		if(GUI.Button(new Rect(Swidth/2 - 160,Sheight/2 + 120,118,134),"",menu_btn))
		{
			// timeScale is reset before loading, because the frozen value would otherwise carry
			// into the next scene.
			Time.timeScale = 1;
			Application.LoadLevel("Main");			
		}
		if(GUI.Button(new Rect(Swidth/2 + 35,Sheight/2 + 120,118,134),"",retry_btn))
		{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevelName);			
		}
		if(GUI.Button(new Rect(Swidth/2 + 190,Sheight/2 + 120,198,144),"",menu_btn_reward))
		{
			// GameObject.Find looks up GameObjectRise by name on each press, so that object must
			// exist in the scene.
			GameObject.Find("GameObjectRise").SendMessage("callIVideo");
		}
	}
	/// <summary>
	/// Scales the GUI by real size over virtual size on each axis. 1920x1080 against 1280x800 gives
	/// 1.5 and 1.35, so the layout stretches rather than keeping its aspect.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
}
