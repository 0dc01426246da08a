/*
 * Drives the front-end menu by moving one camera between marker objects, and hands over to
 * gameplay when a character is picked. buttonPressed plays a sound and calls MoveCamera, which
 * tweens position and zoom and, for crash-point moves into the game, schedules LoadGame or
 * ReEnableGameView. The static canClickButtons flag is cleared by DisableButtons and set again by
 * an invoked EnableButtons, and Update copies it onto every collected button so clicks are blocked
 * while the camera travels. Each frame Update also syncs the volume sliders and redraws the reward
 * bars and coin meter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using OG;
using OG.Audio;

public class MenuManager : MonoBehaviour {
		
	/// <summary>
	/// Marker objects whose positions are copied onto this object; crashPoint is also compared by
	/// reference to decide when a move enters the game.
	/// </summary>
	public GameObject centrePoint;
	public GameObject startPoint;
	public GameObject charPoint;
	public GameObject crashPoint;
	public GameObject optionsPoint;
	public GameObject flurryTracker;
	public GameObject recPoint;
	public GameObject howToPlayPoint;
	public GameObject creditsPoint;
	
	public GameObject pauseMenu;
	/// <summary>
	/// Must have children named Bar and Text, which Start and PrepareCashometer look up by name.
	/// </summary>
	public GameObject cashometer;
	
	public tk2dSprite soniaBar;
	public tk2dSprite macBar;
	public tk2dSprite stanBar;
	public tk2dSprite meenaBar;
	public tk2dSprite myrtleBar;
	
	public tk2dSprite farmGraphic;
	
	public Camera menuCamera;
	public Camera uiCamera;
	/// <summary>
	/// Seconds for a full camera move; the zoom out and the zoom back in each take half of it, and
	/// the game hand-over delays are multiples of it.
	/// </summary>
	public float camSpeed = 2;
	
	/// <summary>
	/// Orthographic size at rest; MoveCamera zooms out to initialCamZoom + zoomAmount halfway
	/// through a move, 3 to 7 with the defaults.
	/// </summary>
	public float initialCamZoom = 3;
	public float zoomAmount = 4;
	
	// ui/button stuff
	public SimpleButton goButton;
	public SimpleButton backButton;
	public SimpleButton backButton2;
	public SimpleButton backButton3;
	public SimpleButton backButtonHowToPlay;
	public SimpleButton backButtonCredits;
	public SimpleButton howToPlayButton;
	
	public SimpleButton billyButton;
	public SimpleButton boButton;
	public SimpleButton dingaButton;
	public SimpleButton luluButton;
	public SimpleButton recButton;
	public SimpleButton optionsButton;
	public SimpleButton clearDataButton;
	public SimpleButton rewardsButton;
	
	public SimpleButton norralioButton;
	public SimpleButton brasavexButton;
	public SimpleButton ixterenButton;

	
	public SimpleButton clearDataConfirm;
	public SimpleButton clearDataReject;
	
	public tk2dUIScrollbar musicVol;
	public tk2dUIScrollbar sfxVol;
	
	// required for mode B spawning
	public static bool endOfGame = false;
	
	/// <summary>
	/// Filled by reflection in Start; Update copies canClickButtons onto each entry's
	/// catchMouseEvents.
	/// </summary>
	public static List<SimpleButton> allButtons = new List<SimpleButton> ();
	/// <summary>
	/// Static so other scripts can check it before acting on a click.
	/// </summary>
	public static bool canClickButtons = true;
	
	public static bool wiped = false;	// this means we need to reset the whole game (to start pos).
	public static bool askWiped = false;	// doin a sanity check so we're not accidentally wiping
	
	/// <summary>
	/// The bar's original x scale, captured once so PrepareCashometer scales from the full width
	/// each frame instead of compounding its own result.
	/// </summary>
	float cashBarScale;
	
	public static Dictionary <string, string> gameDictionary;
	
	public static MenuManager getInstance ()
	{
		return s_instance;
	}
	
	public static MenuManager s_instance;
	
	void Awake ()
	{
		// Snaps to the start marker before the first frame is drawn.
		MoveCameraInstantly (startPoint);
		
		// Only LandscapeRight gives a multiplier of 1; every other orientation, portrait included,
		// gives -1.
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			Player.rotationMultiplier = 1;
		}
		else
		{
			Player.rotationMultiplier = -1;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		s_instance = this;

		Application.targetFrameRate = 60;
		
		// set camera zoom
		SetCameraZoom (initialCamZoom);
		
		DontDestroyOnLoad (flurryTracker);
		
		// turn off game
		GenerationManager.generationToggle = false; 
		// The in-game UI camera stays off until LoadGame or ReEnableGameView turns it on.
		uiCamera.enabled = false;
		
		gameDictionary = new Dictionary<string, string> ();
		
		// show summary
		if (endOfGame)
		{
			// Shows the summary at the crash marker with intoGame false, so only the move and zoom
			// tweens run. The flag is then cleared, so the next Start begins at the start marker.
			MoveCamera (crashPoint, false);
			endOfGame = false;
		}
	
		// Read before UpdateRewards, which calls PrepareCashometer and overwrites this scale.
		cashBarScale = cashometer.transform.FindChild ("Bar").GetComponent<tk2dSprite>().scale.x;
		UpdateRewards ();
		
		wiped = false;
		askWiped = false;
		
		// Sliders are set from the saved volumes without firing events, so the first Update writes
		// the saved values back instead of slider defaults.
		musicVol.SetScrollPercentWithoutEvent (Save.getInstance().getMusicVolume ());
		sfxVol.SetScrollPercentWithoutEvent (Save.getInstance().getSfxVolume ());

		Singleton<SoundManager>.Instance.MusicVolume = Save.getInstance().getMusicVolume ();
		Singleton<MusicManager>.Instance.PlayMusic(OG.Audio.EMusicId.FrontEnd);
		
		// find all buttons
		FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
		
		// For each field.
		foreach(FieldInfo field in fields)
		{
			// grab the buttons
			if (field.FieldType.ToString () == "SimpleButton")  
			{
				// Reached only for public instance fields whose type name is exactly SimpleButton;
				// fields left unassigned are skipped.
				SimpleButton b = ((SimpleButton)(field.GetValue(this)));
				if (b != null)
				{
					allButtons.Add (b);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Shows progress between the previous and next coin targets as a fraction of the bar's full
	/// width. For example, with a previous target of 100, a next target of 250 and 175 coins, raw
	/// is 75 and percent is 75 / 150 = 0.5, so the bar is drawn at half width. With no next target
	/// the bar is full.
	/// </summary>
	void PrepareCashometer ()
	{
		Save s = Save.getInstance ();
		
		tk2dTextMesh cashText = cashometer.transform.FindChild ("Text").GetComponent<tk2dTextMesh> ();
		tk2dSprite cashBar = cashometer.transform.FindChild ("Bar").GetComponent<tk2dSprite> ();
		
		cashText.text = "Total coins: " + s.getTotalCoins () + (s.getTotalCoins () == 1 ? " coin" : " coins");
		cashText.Commit ();
		
		int total = ProgressManager.GetNextCoinTarget ();
		
		float percent;
		int previous = ProgressManager.GetPreviousCoinTarget ();
		// Kept as a float so the division below is not integer division; 75 / 150 would otherwise
		// give 0.
		float raw = s.getTotalCoins () - previous;
		
		if (total == ProgressManager.TARGET_NONE)
		{
			percent = 1;
		}
		else
		{
			percent = raw / (total - previous);
		}
		
		cashBar.GetComponent<tk2dSprite>().scale = new Vector3 (percent * cashBarScale, cashBar.GetComponent<tk2dSprite>().scale.y, cashBar.GetComponent<tk2dSprite>().scale.z);		
		
	}
	
	/// <summary>
	/// Each bar shows the gold sprite when all of that character's quests are done. Otherwise the
	/// highest completed quest index, 4 down to 0, maps to suffix 5 down to 1, and no completed
	/// quest gives 0; for example, quests 0 and 2 done gives suffix 3. macBar reads character index
	/// 3 and meenaBar index 2, which differs from field order. The farm sprite shows the highest
	/// coin target reached.
	/// </summary>
	void UpdateRewards ()
	{
		Save s = Save.getInstance ();
		
		// stan bar
		if (s.areAllCharactersQuestsCompleted (0))
		{
			stanBar.SetSprite ("stangold");
		}
		else if (s.isQuestCompleted (0, 4))
		{
			stanBar.SetSprite  ("stan5");
		}
		else if (s.isQuestCompleted (0, 3))
		{
			stanBar.SetSprite  ("stan4");
		}
		else if (s.isQuestCompleted (0, 2))
		{
			stanBar.SetSprite  ("stan3");
		}
		else if (s.isQuestCompleted (0, 1))
		{
			stanBar.SetSprite  ("stan2");
		}
		else if (s.isQuestCompleted (0, 0))
		{
			stanBar.SetSprite  ("stan1");
		}		
		else
		{
			stanBar.SetSprite ("stan0");
		}
		
		// sonia bar
		if (s.areAllCharactersQuestsCompleted (1))
		{
			soniaBar.SetSprite ("soniagold");
		}
		else if (s.isQuestCompleted (1, 4))
		{
			soniaBar.SetSprite  ("sonia5");
		}
		else if (s.isQuestCompleted (1, 3))
		{
			soniaBar.SetSprite  ("sonia4");
		}
		else if (s.isQuestCompleted (1, 2))
		{
			soniaBar.SetSprite  ("sonia3");
		}
		else if (s.isQuestCompleted (1, 1))
		{
			soniaBar.SetSprite  ("sonia2");
		}
		else if (s.isQuestCompleted (1, 0))
		{
			soniaBar.SetSprite  ("sonia1");
		}	
		else
		{
			soniaBar.SetSprite ("sonia0");
		}
		
		// mac bar
		if (s.areAllCharactersQuestsCompleted (3))
		{
			macBar.SetSprite ("macgold");
		}
		else if (s.isQuestCompleted (3, 4))
		{
			macBar.SetSprite  ("mac5");
		}
		else if (s.isQuestCompleted (3, 3))
		{
			macBar.SetSprite  ("mac4");
		}
		else if (s.isQuestCompleted (3, 2))
		{
			macBar.SetSprite  ("mac3");
		}
		else if (s.isQuestCompleted (3, 1))
		{
			macBar.SetSprite  ("mac2");
		}
		else if (s.isQuestCompleted (3, 0))
		{
			macBar.SetSprite  ("mac1");
		}		
		else
		{
			macBar.SetSprite ("mac0");
		}
		
		// meena bar
		if (s.areAllCharactersQuestsCompleted (2))
		{
			meenaBar.SetSprite ("meenagold");
		}
		else if (s.isQuestCompleted (2, 4))
		{
			meenaBar.SetSprite  ("meena5");
		}
		else if (s.isQuestCompleted (2, 3))
		{
			meenaBar.SetSprite  ("meena4");
		}
		else if (s.isQuestCompleted (2, 2))
		{
			meenaBar.SetSprite  ("meena3");
		}
		else if (s.isQuestCompleted (2, 1))
		{
			meenaBar.SetSprite  ("meena2");
		}
		else if (s.isQuestCompleted (2, 0))
		{
			meenaBar.SetSprite  ("meena1");
		}
		else
		{
			meenaBar.SetSprite ("meena0");
		}
		
		// myrtle bar
		if (s.areAllCharactersQuestsCompleted (4))
		{
			myrtleBar.SetSprite ("myrtlegold");
		}
		else if (s.isQuestCompleted (4, 4))
		{
			myrtleBar.SetSprite  ("myrtle5");
		}
		else if (s.isQuestCompleted (4, 3))
		{
			myrtleBar.SetSprite  ("myrtle4");
		}
		else if (s.isQuestCompleted (4, 2))
		{
			myrtleBar.SetSprite  ("myrtle3");
		}
		else if (s.isQuestCompleted (4, 1))
		{
			myrtleBar.SetSprite  ("myrtle2");
		}
		else if (s.isQuestCompleted (4, 0))
		{
			myrtleBar.SetSprite  ("myrtle1");
		}		
		else
		{
			myrtleBar.SetSprite ("myrtle0");
		}
		
		// coin progress (farm)
		if (s.getTotalCoins () >= ProgressManager.TARGET_5)
		{
			farmGraphic.SetSprite ("farm_progress_5");
		}
		else if (s.getTotalCoins () >= ProgressManager.TARGET_4)
		{
			farmGraphic.SetSprite ("farm_progress_4");
		}
		else if (s.getTotalCoins () >= ProgressManager.TARGET_3)
		{
			farmGraphic.SetSprite ("farm_progress_3");
		}
		else if (s.getTotalCoins () >= ProgressManager.TARGET_2)
		{
			farmGraphic.SetSprite ("farm_progress_2");
		}
		else if (s.getTotalCoins () >= ProgressManager.TARGET_1)
		{
			farmGraphic.SetSprite ("farm_progress_1");
		}		
		else
		{
			farmGraphic.SetSprite ("farm_progress_0");
		}
		
		PrepareCashometer ();
	}
	
	/// <summary>
	/// Pushes slider values into the sound manager and save data every frame, so volume changes
	/// take effect while dragging.
	/// </summary>
	void Update ()
	{	
		Singleton<SoundManager>.Instance.MusicVolume = musicVol.Value;
		Singleton<SoundManager>.Instance.FXVolume = sfxVol.Value;
		
		Save.getInstance().setMusicVolume (musicVol.Value);
		Save.getInstance().setSfxVolume (sfxVol.Value);
		
		// buttons are disabled when you move
		for (int i = 0; i < allButtons.Count; i++)
		{		
			// A DisableButtons call reaches the buttons only at the next Update.
			allButtons[i].catchMouseEvents = canClickButtons;
		}
		
		UpdateRewards ();
	}
	
	/// <summary>
	/// Called by name as an iTween onupdate callback from MoveCamera, so renaming it breaks the
	/// zoom tweens.
	/// </summary>
	void SetCameraZoom (float val)
	{
		menuCamera.orthographicSize = val;
	}
	
	/// <summary>
	/// Invoked once the camera reaches the crash marker. It turns on world generation and the UI
	/// camera, then deactivates this object's parent, which also hides this object.
	/// </summary>
	void LoadGame ()
	{
		// turn on the view
		GenerationManager.generationToggle = true; 
		uiCamera.enabled = true;
		
		// turn off menus
		gameObject.transform.parent.gameObject.SetActive (false);
	}
	
	void MoveCameraInstantly (GameObject destination)
	{
		gameObject.transform.position = destination.transform.position;
	}
	
	/// <summary>
	/// Invoked when returning to a paused game: hides the menus and this object, and shows the
	/// pause menu again with the UI camera on.
	/// </summary>
	void ReEnableGameView ()
	{
		// turn off menus
		gameObject.transform.parent.gameObject.SetActive (false);
		gameObject.SetActive (false);
		
		// re-enable menu.
		pauseMenu.SetActive (true);
		uiCamera.enabled = true;
	}
	
	/// <summary>
	/// With camSpeed 2 and the default zoom values, the size goes from 3 to 7 in 1 s and back to 3
	/// by 2 s while the position tweens over 2 s. Only crash-point moves with intoGame true do
	/// more, and those split on UIControl.paused.
	/// </summary>
	public void MoveCamera (GameObject destination, bool intoGame)
	{
		DisableButtons (camSpeed);	// give it some time to move
		
		iTween.MoveTo (gameObject, iTween.Hash ("position", destination.transform.position, "time", camSpeed, "easetype", iTween.EaseType.easeInOutSine));
		
		// zoom out then in
		iTween.ValueTo (gameObject, iTween.Hash ("from", initialCamZoom, "to", initialCamZoom + zoomAmount, "time", camSpeed / 2, "onupdatetarget", gameObject, "onupdate", "SetCameraZoom", "easetype", iTween.EaseType.easeOutSine));
		iTween.ValueTo (gameObject, iTween.Hash ("from", initialCamZoom + zoomAmount, "to", initialCamZoom, "delay", camSpeed / 2, "time", camSpeed / 2, "onupdatetarget", gameObject, "onupdate", "SetCameraZoom", "easetype", iTween.EaseType.easeInSine));
		
		// go to crash point and were currently in menus
		if (destination == crashPoint && UIControl.paused && intoGame)
		{
			// Paused means a game is already running behind the menu. After the move, the size
			// shrinks to 0 over camSpeed / 2 and ReEnableGameView runs at camSpeed * 1.3, which is
			// 2.6 s with camSpeed 2.
			iTween.ValueTo (gameObject, iTween.Hash ("from", initialCamZoom, "to", 0, "delay", camSpeed, "time", camSpeed / 2, "onupdatetarget", gameObject, "onupdate", "SetCameraZoom", "easetype", iTween.EaseType.easeInOutSine));
			HudManager.gameSpeed = 0;
			
			Invoke ("ReEnableGameView", camSpeed * 1.3f);
			
			Resources.UnloadUnusedAssets ();
			
			// Drops the unlock scheduled by the first DisableButtons; without this the buttons
			// would unlock at camSpeed, before the hand-over finishes.
			CancelDisableButtons ();
			
			DisableButtons (camSpeed * 1.3f);			// re-enable after camera has finished moving.
			
		}
		// go to crash point
		else if (destination == crashPoint && !UIControl.paused && intoGame)
		{
			// Not paused means a new run: stats and game speed are reset, and LoadGame runs at
			// camSpeed * 1.5, 3 s with camSpeed 2, just as the shrink-to-0 zoom from 2 s to 3 s
			// ends.
			HudManager.ResetStats ();
			HudManager.gameSpeed = HudManager.gameSpeedStart;
			
			// load game after a while (when camera has moved)
			Invoke ("LoadGame", camSpeed * 1.5f);
			iTween.ValueTo (gameObject, iTween.Hash ("from", initialCamZoom, "to", 0, "delay", camSpeed, "time", camSpeed / 2, "onupdatetarget", gameObject, "onupdate", "SetCameraZoom", "easetype", iTween.EaseType.easeInOutSine));
			
			Resources.UnloadUnusedAssets ();
						
			CancelDisableButtons ();
			
			DisableButtons (camSpeed * 1.5f);			// re-enable after camera has finished moving.
		}
	}
	
	/// <summary>
	/// Unlocks at once and cancels every pending EnableButtons invoke on this component.
	/// </summary>
	public void CancelDisableButtons ()
	{
		canClickButtons = true;
		CancelInvoke ("EnableButtons");
	}
	
	/// <summary>
	/// Calling this twice leaves two pending unlocks, and the earlier one takes effect first.
	/// </summary>
	public void DisableButtons (float reenableIn)
	{
		canClickButtons = false;
		Invoke ("EnableButtons", reenableIn);
	}
	
	public void EnableButtons ()
	{
		canClickButtons = true;
	}
	
	
	/// <summary>
	/// Invoked 2 s after leaving options through backButton3.
	/// </summary>
	void ResetWiped ()
	{
		wiped = false;
		askWiped = false;
		clearDataConfirm.gameObject.SetActive (false);
		clearDataReject.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Dispatches by comparing sender with each button field by reference; checks run in order and
	/// only the first match acts.
	/// </summary>
	public void buttonPressed (SimpleButton sender)
	{
		// go toggle!
		if (!canClickButtons)
		{
			// Also stops presses that arrive before Update next copies the lock onto the buttons.
			return;
		}
		
		if (sender == goButton)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			MoveCamera (charPoint, false);
			
			FlurryWrapper.LogEvent ("Pressed Start");
		}
		
		else if (sender == backButton || sender == backButton2 || sender == backButtonHowToPlay || sender == backButtonCredits)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuBack, 1.0f);
			MoveCamera (startPoint, false);
		}
		
		else if (sender == backButton3)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuBack, 1.0f);
			
			// reset wiped after animations
			Invoke ("ResetWiped", 2);
			
			// save
			Save.getInstance().save ();
			
			// Leaving options saves first. With a game paused behind the menu, generation stops
			// and the move re-enters the game through MoveCamera's paused branch; otherwise the
			// camera goes to the start marker.
			if (UIControl.paused)
			{
				GenerationManager.generationToggle = false;
				MoveCamera (crashPoint, true);
			}
			else
			{
				MoveCamera (startPoint, false);
			}
			
		}
		
		else if (sender == rewardsButton)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			MoveCamera (recPoint, false);
		}

		
		else if (sender == optionsButton)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			MoveCamera (optionsPoint, false);
		}

		else if (sender == howToPlayButton)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			MoveCamera (howToPlayPoint, false);
		}
		
		else if (sender == clearDataButton)
		{
			Singleton<SoundManager>.Instance.Play(EAudioEvent.AE_MenuBack, 1.0f);
			// First of two steps for clearing data: the clear button is swapped for confirm and
			// reject, and askWiped marks the pending request.
			askWiped = true;
			clearDataConfirm.gameObject.SetActive (true);
			clearDataReject.gameObject.SetActive (true);
			clearDataButton.gameObject.SetActive (false);
		}
		
		else if (sender == clearDataConfirm)
		{
			Singleton<SoundManager>.Instance.Play(EAudioEvent.AE_MenuBack, 1.0f);
			// After a confirmed wipe, the clear button stays hidden; only reject shows it again.
			Save.getInstance ().reset ();
			QuestManager.UpdateRec ();
			wiped = true;
			UIControl.GetInstance ().SetButtons ();
			
			// hide buttons
			clearDataConfirm.gameObject.SetActive (false);
			clearDataReject.gameObject.SetActive (false);
		}
		
		else if (sender == clearDataReject)
		{
			Singleton<SoundManager>.Instance.Play(EAudioEvent.AE_MenuBack, 1.0f);
			// hide buttons
			clearDataConfirm.gameObject.SetActive (false);
			clearDataReject.gameObject.SetActive (false);
			clearDataButton.gameObject.SetActive (true);
			askWiped = false;
		}
		
		// select a character
		else if (sender == billyButton || sender == boButton || sender == dingaButton || sender == luluButton)
		{
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			
			// Each branch below overwrites this value, since the outer condition admits only these
			// four buttons.
			string charName = "None";
			
			if (sender == billyButton)
			{
				charName = "Billy";
				MoveCamera (crashPoint, true);
			}

			else if (sender == boButton)
			{
				charName = "Bo";
				MoveCamera (crashPoint, true);
			}
			
			else if (sender == dingaButton)
			{
				charName = "Dinga";
				MoveCamera (crashPoint, true);
			}
			
			else if (sender == luluButton)
			{
				charName = "Lulu";
				MoveCamera (crashPoint, true);
			}
			
			Singleton<SoundManager>.Instance.Play (EAudioEvent.AE_MenuSelect, 1.0f);
			
			
			// The chosen name drives the HUD background sound, the player character and the
			// analytics events below.
			HudManager.playerName = charName;
			HudManager.SetBGSound (charName, false);
			Player.ChangeCharacter (charName);
			
			Singleton<MusicManager>.Instance.PlayMusic(OG.Audio.EMusicId.InGame);
			
			// log flurry
			Dictionary <string, string> flurryDictionary = new Dictionary<string, string> ();
			flurryDictionary.Add (charName, charName);
			
			string playerControl = FingerPress.modeToggle ? "Mode A" : "Mode B";
			Dictionary <string, string> gameDictionary = new Dictionary<string, string> ();
			gameDictionary.Add ("distance", HudManager.distance.ToString ());
			gameDictionary.Add ("coins", HudManager.totalCoins.ToString ());
			gameDictionary.Add ("controlScheme", playerControl);
						
			FlurryWrapper.LogEvent ("Character Chosen", flurryDictionary);
			FlurryWrapper.LogEvent ("Game Statistics", gameDictionary, true);
		}
	}

}
