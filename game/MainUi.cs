/*
 * Draws a main menu and a level picker with OnGUI, choosing between them by screenInt (0 for the
 * menu, 1 for the picker) and drawing only the quit popup while quit_bool is set. Settings persist
 * in PlayerPrefs: "Sound" (0 is on), the saved "selectedMap", and per-level "selectedMapNUnlock"
 * flags that are read here but never written. Start loads selectedMap before the picker can
 * appear. The menu's play button opens the picker, and the picker's play button loads the next
 * scene after a short delay. Each OnGUI pass first rescales the GUI matrix, so every rect is given
 * in reference units, not pixels.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Menu and level picker drawn with OnGUI on a fixed 1280x800 layout scaled to the screen.
/// </summary>
[System.Serializable]
public class MainUi : MonoBehaviour
{
	public Texture Title;
	public Texture quit_;
	public GUIStyle yes_;
	public GUIStyle no_;
	public Texture Bg_;
	public GUIStyle music_;
	public GUIStyle music_off;
	public GUIStyle Sound_;
	public GUIStyle Sound_off;
	public GUIStyle play_;
	public GUIStyle More_;
	public GUIStyle high_score;
	public GUIStyle leader_board;
	public AudioClip sound_clip;
	public GameObject objsound_;
	/// <summary>
	/// Reference layout size, set to 1280 by 800 in the constructor. Serialized values from the
	/// inspector replace these, and every rect and the AutoResize call depend on them.
	/// </summary>
	public int Swidth;
	public int Sheight;
	public GUIStyle policy_;
	/// <summary>
	/// 0 draws the main menu and 1 draws the level picker; any other value draws nothing unless the
	/// quit popup is shown.
	/// </summary>
	public int screenInt;
	public GUIStyle left_;
	public GUIStyle right_;
	public GUIStyle back_;
	public GUIStyle ply_;
	/// <summary>
	/// The level being browsed, from 1 to 6. It can differ from the saved "selectedMap" while a
	/// locked level is on screen.
	/// </summary>
	public int selectedMap;
	public Texture map1;
	public Texture map2;
	public Texture map3;
	public Texture map4;
	public Texture map5;
	public Texture map6;
	public Texture title2_;
	public Texture lock_;
	public bool quit_bool;


    public MainUi()
	{
		this.Swidth = 1280;
		this.Sheight = 800;
	}
	
	public virtual void Start()
	{
		this.screenInt = 0;

		// Level 1 is the default and is treated as always unlocked.
		if (!PlayerPrefs.HasKey("selectedMap"))
		{
			PlayerPrefs.SetInt("selectedMap", 1);
		}

		this.selectedMap = PlayerPrefs.GetInt("selectedMap");
	}
	
	
	public virtual void Update()
	{
		// Escape toggles the quit popup; while it is shown the level picker is not drawn.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!this.quit_bool)
			{
				this.quit_bool = true;
			}
			else
			{
				this.quit_bool = false;
			}
		}
	}
	
	public virtual void Quit_PopUp()
	{
		// Centred from the texture's own size; a 600 by 400 texture lands at x 340, y 200.
		GUI.DrawTexture(new Rect(this.Swidth / 2 - this.quit_.width / 2, this.Sheight / 2 - this.quit_.height / 2, this.quit_.width, this.quit_.height), this.quit_);
		// Yes sits 40 units left of centre and No 40 units right, so with 159-wide buttons Yes
		// starts at x 441 and No at x 680, both at y 480.
		if (GUI.Button(new Rect(this.Swidth / 2 - 159 - 40, this.Sheight / 2 + 80, 159f, 127f), string.Empty, this.yes_))
		{
			Application.Quit();
		}
		if (GUI.Button(new Rect(this.Swidth / 2 + 40, this.Sheight / 2 + 80, 159f, 127f), string.Empty, this.no_))
		{
			this.quit_bool = false;
		}
	}
	
	public virtual void MoreGameLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public virtual void LeaderBoardLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bikerider.mission");
	}
	
	public virtual void SoundWork()
	{
		// Sound key is inverted: 0 means on, 1 means off. Pressing the toggle flips it and stops
		// or starts the background source.
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			PlayerPrefs.SetInt("Sound", 1);

			// Only objsound_ is stopped here; this object's own source is left as it is.
			objsound_.GetComponent<AudioSource>().Stop();
		}
		else
		{
			// The click clip on this object plays, and then the objsound_ source restarts.
			this.GetComponent<AudioSource>().clip = sound_clip;
			this.GetComponent<AudioSource>().Play();
			objsound_.GetComponent<AudioSource>().Play();

			PlayerPrefs.SetInt("Sound", 0);
		}
	}
	
	public virtual void PlayButton()
	{
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			this.GetComponent<AudioSource>().clip = sound_clip;
			this.GetComponent<AudioSource>().Play();
		}

		// No scene change happens here; the picker is drawn from the next screenInt check onward.
		this.screenInt = 1;
	}
	
	public virtual void OnGUI()
	{
		// Must come before any drawing, because GUI.matrix applies only to controls drawn after it
		// is set.
		MainUi.AutoResize(this.Swidth, this.Sheight);
		if (this.quit_bool)
		{
			this.Quit_PopUp();
		}
		else
		{
			// The two screenInt checks are separate ifs. A click on the menu's play button sets
			// screenInt to 1, so the picker is drawn in the same pass.
			if (this.screenInt == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, this.Swidth, this.Sheight), this.Bg_);
				// Play, More and leaderboard buttons are stacked 110 units apart; play's rect
				// starts at x 535, y 355 on the 1280 by 800 layout.
				if (GUI.Button(new Rect(this.Swidth / 2 - 105, this.Sheight / 2 - 45, 210f, 90f), string.Empty, this.play_))
				{
					this.PlayButton();
				}
				if (GUI.Button(new Rect(this.Swidth / 2 - 105, this.Sheight / 2 + 65, 210f, 90f), string.Empty, this.More_))
				{
					this.MoreGameLink();
				}
				if (GUI.Button(new Rect(this.Swidth / 2 - 105, this.Sheight / 2 + 175, 210f, 90f), string.Empty, this.leader_board))
				{
					this.LeaderBoardLink();
				}
				// The sound button shows the stored "Sound" state: 0 is on.
				if (GUI.Button(new Rect(this.Swidth - 140, 20f, 120f, 120f), string.Empty, PlayerPrefs.GetInt("Sound", 0) == 0 ? this.Sound_ : this.Sound_off))
				{
					this.SoundWork();
				}
			}
			if (this.screenInt == 1)
			{
				// Each level from 2 to 6 shows the lock image over its picture while its
				// selectedMapNUnlock key is 0, which is also the value when the key is absent.
				if (this.selectedMap == 1)
				{

					// Level picture at x 320, y 228, sized 550 by 450. The same rect is used for
					// all six levels.
					GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map1);
				}
				else
				{
					if (this.selectedMap == 2)
					{
						GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map2);
						if (PlayerPrefs.GetInt("selectedMap2Unlock") == 0)
						{
							// The lock is drawn at x 530, y 328, over the middle of the picture.
							GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 530f, this.Sheight / 2 - 72f, 119f, 190f), this.lock_);
						}
					}
					else
					{
						if (this.selectedMap == 3)
						{
							GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map3);
							if (PlayerPrefs.GetInt("selectedMap3Unlock") == 0)
							{
								GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 530f, this.Sheight / 2 - 72f, 119f, 190f), this.lock_);
							}
						}
						else
						{
							if (this.selectedMap == 4)
							{
								GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map4);
								if (PlayerPrefs.GetInt("selectedMap4Unlock") == 0)
								{
									GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 530f, this.Sheight / 2 - 72f, 119f, 190f), this.lock_);
								}
							}
							else
							{
								if (this.selectedMap == 5)
								{
									GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map5);
									if (PlayerPrefs.GetInt("selectedMap5Unlock") == 0)
									{
										GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 530f, this.Sheight / 2 - 72f, 119f, 190f), this.lock_);
									}
								}
								else
								{
									// A value outside 1 to 6, for example from an edited saved
									// key, draws no picture, but the arrows and buttons still
									// appear.
									if (this.selectedMap == 6)
									{
										GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 320f, this.Sheight / 2 - 172f, 550f, 450f), this.map6);
										if (PlayerPrefs.GetInt("selectedMap6Unlock") == 0)
										{
											GUI.DrawTexture(new Rect(this.Swidth / 2 - 640 + 530f, this.Sheight / 2 - 72f, 119f, 190f), this.lock_);
										}
									}
								}
							}
						}
					}
				}
				// Left arrow is hidden on level 1 and right arrow on level 6, keeping selectedMap
				// within 1 to 6.
				if (this.selectedMap != 1 && GUI.Button(new Rect(50f, this.Sheight / 2 - 76f, 143f, 152f), string.Empty, left_))
				{

					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.GetComponent<AudioSource>().clip = sound_clip;
						this.GetComponent<AudioSource>().Play();
					}
					
					// selectedMap changes for browsing, but the saved choice is updated only when
					// the new level is 1 or unlocked, so a locked level can be viewed yet never
					// stored.
					this.selectedMap--;
					// Level 1 needs no unlock flag, so it is saved whenever the player reaches it.
					if (this.selectedMap == 1)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap2Unlock") == 1 && this.selectedMap == 2)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap3Unlock") == 1 && this.selectedMap == 3)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap4Unlock") == 1 && this.selectedMap == 4)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap5Unlock") == 1 && this.selectedMap == 5)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap6Unlock") == 1 && this.selectedMap == 6)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
				}
				
				// Right arrow at x 1087, mirroring the left arrow's 50-unit margin. Both arrows
				// sit at y 324.
				if (this.selectedMap != 6 && GUI.Button(new Rect(Swidth - 143 - 50, this.Sheight / 2 - 76f, 143f, 152f), string.Empty, right_))
				{
					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.GetComponent<AudioSource>().clip = sound_clip;
						this.GetComponent<AudioSource>().Play();
					}

					
					// Saves under the same rules as the left arrow, so a locked level is shown but
					// not saved.
					this.selectedMap++;
					if (this.selectedMap == 1)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap2Unlock") == 1 && this.selectedMap == 2)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap3Unlock") == 1 && this.selectedMap == 3)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap4Unlock") == 1 && this.selectedMap == 4)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap5Unlock") == 1 && this.selectedMap == 5)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
					
					if (PlayerPrefs.GetInt("selectedMap6Unlock") == 1 && this.selectedMap == 6)
					{
						PlayerPrefs.SetInt("selectedMap", this.selectedMap);
					}
				}
				// Bottom-right corner at x 1070, y 710. The scene change does not look at whether
				// the level on screen is locked.
				if (GUI.Button(new Rect(this.Swidth - 210, this.Sheight - 90, 210f, 90f), string.Empty, this.ply_))
				{
					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.GetComponent<AudioSource>().clip = sound_clip;
						this.GetComponent<AudioSource>().Play();
					}

					// Delay lets the click sound play before the scene changes.
					StartCoroutine(this.loadNext());
				}
				if (GUI.Button(new Rect(0f, this.Sheight - 90, 210f, 90f), string.Empty, this.back_))
				{
					if (PlayerPrefs.GetInt("Sound", 0) == 0)
					{
						this.GetComponent<AudioSource>().clip = sound_clip;
						this.GetComponent<AudioSource>().Play();
					}

					// selectedMap keeps its browsed value, so reopening the picker shows the same
					// level even if it was not saved.
					this.screenInt = 0;
				}
				// Title drawn at half its texture size, right aligned 200 units from the edge.
				GUI.DrawTexture(new Rect(this.Swidth - this.Title.width / 2 - 200, 60f, this.Title.width / 2, this.Title.height / 2), this.Title);
				// Centred horizontally, with its bottom edge on the bottom of the layout.
				GUI.DrawTexture(new Rect(this.Swidth / 2 - this.title2_.width / 2, this.Sheight - this.title2_.height, this.title2_.width, this.title2_.height), this.title2_);
			}
		}
	}
	
	public virtual IEnumerator loadNext()
	{
		// WaitForSeconds counts scaled game time before the scene named "bike_select" is loaded by
		// name.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("bike_select");
	}

	/// <summary>
	/// Scales GUI coordinates so a layout designed at screenWidth x screenHeight fills the real
	/// screen; on 2560x1600 the scale is 2 on both axes.
	/// </summary>
	public static void AutoResize(int screenWidth, int screenHeight)
	{
		Vector2 resizeRatio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
		// Scale only, with no translation, so a screen with a different aspect ratio stretches the
		// layout instead of adding borders; on 1920 by 1080 the scale is 1.5 by 1.35.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
}
