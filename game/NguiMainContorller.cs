/*
 * Runs a main menu by switching GameObject panels on and off in pairs: opening a sub-panel hides
 * its parent (MenuPannel, SettingPannel, ModePannel or GaragePagePannel), and the matching Rev,
 * Return, Reverse or Hide method swaps them back. Music state is kept in PlayerPrefs under "Music"
 * (volume) and "MusicStatus" (1 on, 0 off). Start seeds these keys, and AudioON, AudioOff and
 * MusicSlideVal change them while driving this object's AudioSource. Update copies the slider
 * volume and the cash and gold values into the UI every frame. Scene loads run through delayed
 * Invoke calls, and other actions are sent as named messages to an object called "GameObjectRise".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Timers;

public class NguiMainContorller : MonoBehaviour {

	//  Pannel ReferanceS
	public GameObject MenuPannel;
	public GameObject MoreGamePannel;
	public GameObject GooglePlayPannel;
	public GameObject GaragePagePannel;
	public GameObject ProfilePannel;
	public GameObject DailyBonusPannel;
	public GameObject SpinWinPannel;
	public GameObject ModePannel;
	public GameObject MapPannel;
	public GameObject StagePannel;
	public GameObject NewsPannel;
	public GameObject HelpPannel;
	public GameObject SettingPannel;
	public GameObject Setting_inner_Audio;
	public GameObject ControlsPannel;
	public GameObject LanguagesPannel;
	public GameObject ConnectPannel;
	public GameObject StorePannel;
	public GameObject HelpPannell;
	public GameObject AudioOnButton;
	public GameObject AudioOffButton;
	public GameObject AudioOnLbl;
	public GameObject AudioOffLbl;
	public GameObject QuitPannel;
    public UISlider Music;
	/// <summary>
	/// Static, so it is shared by every instance. It holds the last slider value stored by
	/// MusicSlideVal.
	/// </summary>
	public static float MusicVal;
	public GameObject loadingUi;
	public GameObject intro1Obj;
	public GameObject intro2Obj;
	public GameObject garageObj;
    public GameObject intro3Obj;
	public AudioClip playBg;
	public GameObject SpinWheel;
	public Text CashLabel; //!< The label that shows the current cash amount
	public Text GoldLabel; //!< The label that shows the current gold amount
    /// <summary>
    /// Static, so it keeps its value across scene reloads for the whole run. It starts at 0, which
    /// means only the first Start after launch opens the daily bonus panel in place of the menu.
    /// </summary>
    public static int onceDailyBonus;
	public GameObject QuitButton;
	/// <summary>
	/// Called by name through Invoke one second after the first-ever Start, so renaming it breaks
	/// that call.
	/// </summary>
	public  void CallAudioOnce(){
		AudioON ();
		AudioOnButton.SetActive (true);
    }


	/// <summary>
	/// The order of steps matters. On a fresh install "MusicStatus" is missing, so it is set to 1
	/// and CallAudioOnce is scheduled. The check below then finds status 1 but IsInvoking true, so
	/// music starts once, one second later, and not twice.
	/// </summary>
	public void Start () {
        if (onceDailyBonus == 0)
        {
            onceDailyBonus = 1;
            MenuPannel.SetActive(false);
            DailyBonusPannel.SetActive(true);
        }
        if (!PlayerPrefs.HasKey ("Music")) {
			PlayerPrefs.SetFloat ("Music", 1.0f);
		}
		if (!PlayerPrefs.HasKey ("MusicStatus")) {
			PlayerPrefs.SetInt ("MusicStatus", 1);
			Invoke ("CallAudioOnce",1.0f);
		}

		if (!PlayerPrefs.HasKey ("Gold")) {
			PlayerPrefs.SetInt ("Gold",0);
		}

		// Status 0 shows the off button and label, hides the on ones, and leaves the music
		// stopped.
		if (PlayerPrefs.GetInt ("MusicStatus") == 0) {
			AudioOffButton.SetActive (true);
			AudioOffLbl.SetActive (true);
			AudioOnButton.SetActive (false);
			AudioOnLbl.SetActive (false);
		} else if (!IsInvoking ("CallAudioOnce")) {
			AudioON ();
			AudioOnButton.SetActive (true);
		}
	}
	/// <summary>
	/// Shows the loading overlay and hides the map. It does not load a scene itself; it hands off
	/// to callInterstial on "GameObjectRise". That object must be active in the scene, because
	/// GameObject.Find returns null when no match exists.
	/// </summary>
	public void LoadingMissions () {
		loadingUi.SetActive (true);
		MapPannel.SetActive (false);
		GameObject.Find ("GameObjectRise").SendMessage("callInterstial");
	}
	/// <summary>
	/// The overlay becomes visible first, and the gameplay scene loads one second later through
	/// CallMe, which Invoke finds by name.
	/// </summary>
	public void LoadingOtherModes(){
		loadingUi.SetActive (true);
		StagePannel.SetActive (false);
		Invoke ("CallMe", 1.0f);
	}

	public void CallMe(){
		Application.LoadLevel ("gameplay_Harley 2");
	}
	public void QuitPress () {
		Application.Quit ();
	}
	/// <summary>
	/// Acts only while the main menu is active in the hierarchy. A quit request from any sub-panel
	/// does nothing here.
	/// </summary>
	public void QuitScreen () {
		if(MenuPannel.gameObject.activeInHierarchy)
		{
			QuitPannel.SetActive (true);
			MenuPannel.SetActive (false);
		}	
	}
	public void QuitBackScreen(){
		QuitPannel.SetActive(false);
		MenuPannel.SetActive(true);
	}
	public void GameCOunterForce(){
		Application.OpenURL ("");
	}
	public void GameProfessinalCounter(){
		Application.OpenURL ("");
	}
	// Open / Close MoreGamePannel

	public void MoreGameButton () {
		MenuPannel.SetActive (false);
		MoreGamePannel.SetActive (true);
	}
	public void MoreGameButtonReturn () {
		MenuPannel.SetActive (true);
		MoreGamePannel.SetActive (false);
	}

	// Open / Close GooglePlayPannel

	public void  GooglePlayButton () {
		MenuPannel.SetActive (false);
		GooglePlayPannel.SetActive (true);
	}
	public void GooglePlayButtonReturn () {
		MenuPannel.SetActive (true);
		GooglePlayPannel.SetActive (false);
	}
	public void CallAdd (){
		GameObject.Find ("GameObjectRise").SendMessage("callInterstial");
	}
	// Open / Close GaragePage Button
	public void GaragePage () {
		QuitButton.SetActive (false);
		GaragePagePannel.SetActive (true);
		MenuPannel.SetActive (false);
		intro1Obj.SetActive (false);
		intro2Obj.SetActive (false);
		intro3Obj.SetActive (false);
		garageObj.SetActive (true);
	}
	public void GaragePageReturn () {
		QuitButton.SetActive (true);
		GaragePagePannel.SetActive (false);
		MenuPannel.SetActive (true);
		intro1Obj.SetActive (true);
		intro2Obj.SetActive (true);
		intro3Obj.SetActive (true);
		garageObj.SetActive (false);
	}

	// Open / Close Player Profile Pannel

	public void ProfilePageReturn () {
		MenuPannel.SetActive (true);
		ProfilePannel.SetActive (false);
	}
	public void ProfilePage () {
		MenuPannel.SetActive (false);
		ProfilePannel.SetActive (true);
	}
	// Open / Close Daily  Bonus page
	
	public void DailyBonusButton () {
        DailyBonusPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	public void DailyBonusReverse () {
		DailyBonusPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}

	// Open / Close Spin Win Pannel
	
	public void SpinWinPage () {
		SpinWinPannel.SetActive (true);
		MenuPannel.SetActive (false);
		SpinWheel.SetActive (true);
	}
	public void SpinWinPageReverse () {
		SpinWinPannel.SetActive (false);
		MenuPannel.SetActive (true);
		SpinWheel.SetActive (false);
	}
	/// <summary>
	/// Waits one second, then loads the "Hud" scene through LoadGameTrue, which Invoke looks up by
	/// name.
	/// </summary>
	public void LoadGame(){
		Invoke ("LoadGameTrue", 1.0f);
	}
	public void LoadGameTrue(){
		Application.LoadLevel ("Hud");
	}

	// Open / Close Play Button
	
	public void PlayButton () {
		MapPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	public void PlayButtonRev () {
		MapPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}
	
	// Open / Close Play Mode Selection button

	public void modeSelection(){
		ModePannel.SetActive (true);
		GaragePagePannel.SetActive (false);
	}
	public void modeSelectionRev(){
		ModePannel.SetActive (false);
		GaragePagePannel.SetActive (true);

	}


	// Open / Close Selection Button of each playing selection
	public void MapSelection(){
		MapPannel.SetActive (true);
		ModePannel.SetActive (false);
	}
	public void MapSelectionRev () {
		MapPannel.SetActive (false);
		ModePannel.SetActive (true);
	}

	// Open / Close News Button
	
	public void NewsButton () {
		NewsPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	public void NewsButtonRev () {
		NewsPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}

	// Open / Close Help Pannel
	public void HelpButton () {
		HelpPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	public void HelpButtonRev () {
		HelpPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}

	// Open / Close Setting Button
	public void SettingButton () {
		SettingPannel.SetActive (true);
		MenuPannel.SetActive (false);
	}
	public void SettingButtonRev () {
		SettingPannel.SetActive (false);
		MenuPannel.SetActive (true);
	}


	// Open / Close Select Option of Game
	public void SelectionPannel () {
		StagePannel.SetActive (true);
		ModePannel.SetActive (false);
	}

	public void SelectionPannelRev () {
		StagePannel.SetActive (false);
		ModePannel.SetActive (true);
	}


	/// <summary>
	/// Both methods forward a named message to "GameObjectRise", with the same need for that object
	/// to exist.
	/// </summary>
	public void CallVideoOvide () {
		GameObject.Find ("GameObjectRise").SendMessage("callIVideo");
	}
	public void CallRateOvide () {
		GameObject.Find ("GameObjectRise").SendMessage("callIRate");
	}


	// Show Audio Settings
	public void ShowAudioPannel(){
		Setting_inner_Audio.SetActive (true);
		SettingPannel.SetActive (false);
	}
	public void HideAudioPannel(){
		Setting_inner_Audio.SetActive (false);
		SettingPannel.SetActive (true);
	}

	// Control Settings

	public void ShowControlPannel(){
		SettingPannel.gameObject.SetActive (false);
		ControlsPannel.gameObject.SetActive (true);
	}
	public void HideControlPannel(){
		SettingPannel.gameObject.SetActive (true);
		ControlsPannel.gameObject.SetActive (false);
	}

	// Show Languages Pannel
	public void ShowLanguagesPannel(){
		SettingPannel.gameObject.SetActive (false);
		LanguagesPannel.gameObject.SetActive (true);
	}
	public void HideLanguagesPannel(){
		SettingPannel.gameObject.SetActive (true);
		LanguagesPannel.gameObject.SetActive (false);
	}


	public void ShowConnectPannel(){
		ConnectPannel.gameObject.SetActive (true);
		SettingPannel.gameObject.SetActive (false);
	}
	public void HideConnectPannel(){
		ConnectPannel.gameObject.SetActive (false);
		SettingPannel.gameObject.SetActive (true);
	}


	// Help Pannell
	public void ShowHelpPannel(){
		HelpPannell.gameObject.SetActive (true);
		SettingPannel.gameObject.SetActive (false);
	}
	public void HideHelpPannel(){
		HelpPannell.gameObject.SetActive (false);
		SettingPannel.gameObject.SetActive (true);
	}

	// Show Store Pannel
	public void ShowStorePannel(){
		StorePannel.gameObject.SetActive (true);
		MenuPannel.gameObject.SetActive (false);
	}
	public void HideStorePannel(){
		StorePannel.gameObject.SetActive (false);
		MenuPannel.gameObject.SetActive (true);
	}

	/// <summary>
	/// Stores the slider value in the static field and in PlayerPrefs, and sets the clip and
	/// volume. It does not start playback; only AudioON calls Play.
	/// </summary>
	public void MusicSlideVal () {
		MusicVal = Music.value;
		PlayerPrefs.SetFloat ("Music", MusicVal);
		UnityEngine.Debug.Log ("" + MusicVal);
		GetComponent<AudioSource>().clip = playBg;
		GetComponent<AudioSource>().volume = MusicVal;
	}

	/// <summary>
	/// Saving status 0 makes the next Start show the off controls and skip playing music.
	/// </summary>
	public void AudioOff () {
		PlayerPrefs.SetInt ("MusicStatus",0);
		GetComponent<AudioSource>().clip = playBg;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Stop();
	}
	/// <summary>
	/// Saving status 1 keeps music on at the next Start. Looping keeps the background clip
	/// repeating.
	/// </summary>
	public void AudioON () {
		PlayerPrefs.SetInt ("MusicStatus",1);
		GetComponent<AudioSource>().clip = playBg;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}
	/// <summary>
	/// The slider overwrites the volume every frame, so any volume set elsewhere lasts at most one
	/// frame. "Cash" is never seeded here, so GetInt shows 0 until something else stores it.
	/// </summary>
	public void Update () {
		GetComponent<AudioSource>().volume = Music.value;
		CashLabel.text = ""+PlayerPrefs.GetInt("Cash");
		GoldLabel.text = ""+PlayerPrefs.GetInt("Gold");
	}
}
