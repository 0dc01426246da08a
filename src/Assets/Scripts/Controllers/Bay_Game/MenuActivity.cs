/*
 * Caps the frame rate at 60 and loads the save-select scene when the assigned go button reports a
 * press.
 */
using UnityEngine;

public class MenuActivity : MonoBehaviour {
	
	public SimpleButton goButton;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
	}
	
	public void buttonPressed (SimpleButton sender)
	{
		
	
		if (sender == goButton)
		{
		
			Application.LoadLevel("saveselect");
		}
				
	}
}
