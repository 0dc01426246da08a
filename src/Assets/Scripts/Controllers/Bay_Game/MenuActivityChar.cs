/*
 * Handles its buttons' presses: back loads the save-select scene, and any of the four character
 * buttons loads the roller scene without recording which one was picked.
 */
using UnityEngine;

public class MenuActivityChar : MonoBehaviour {
	
	public SimpleButton billyButton;
	public SimpleButton boButton;
	public SimpleButton dingaButton;
	public SimpleButton luluButton;
	public SimpleButton backButton;
	
	public void buttonPressed (SimpleButton sender)
	{
		if (sender == backButton)
		{
			Application.LoadLevel("saveselect");
		}
				
		else if (sender == billyButton || sender == boButton || sender == dingaButton || sender == luluButton)
		{
			Application.LoadLevel("roller");
		}	
	}

}
