using UnityEngine;

public class MenuActivityRestart : MonoBehaviour {
	
	public GameObject menuManager;
	public GameObject gamePoint;
	public GameObject hud;
	
	void OnMouseDown ()
	{
		// set sprite to down
		gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_down");
	}
	
	void OnMouseExit ()
	{
		// set sprite to up
		gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_up");
	}
	
	void OnMouseOver ()
	{
		// set sprite to down
		gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_down");
	}
	
	// button sprites are set to their up state. starting game or going back.
	public void OnMouseUp ()
	{
		if (!MenuManager.canClickButtons)
		{
			Debug.Log ("Can't click buttons.");
			return;
		}
		
		if (!HudManager.isCashometerDone())
		{
			Debug.Log ("Cashometer not finished.");
			return;
		}
		
		// set sprite to up
		gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_up");
			
		// turn off buttons for a few seconds to prevent crazy stuff
		MenuManager.getInstance().DisableButtons(3);
	
		if (gameObject.name == "playagain")
		{
			HudManager.SetBGSound(HudManager.playerName, false);
			Singleton<MusicManager>.Instance.PlayMusic(OG.Audio.EMusicId.InGame);
		}
		// if MENU
		else
		{
			Singleton<MusicManager>.Instance.PlayMusic(OG.Audio.EMusicId.FrontEnd);
		}

		Singleton<SoundManager>.Instance.Play(OG.EAudioEvent.AE_MenuSelect, 1.0f);
		FlurryWrapper.LogEvent ("Restarted Level");
		
		// turn off pause
		UIControl.paused = false;
		menuManager.GetComponent<MenuManager> ().MoveCamera (gamePoint, true);	 
		
		// now move the endbox down
		iTween.MoveTo (HudManager.GetInstance().endBox, new Vector3 (HudManager.GetInstance().boxEndPoint.transform.position.x, HudManager.GetInstance().boxEndPoint.transform.position.y - 35, HudManager.GetInstance().boxEndPoint.transform.position.z), 3);
   	}
}
