/*
 * On click, slides the notification to 130 above the camera's native height over 1 s and turns
 * world generation back on.
 */
using UnityEngine;

public class QuestNotification : MonoBehaviour {
	
	void OnMouseUp ()
	{
		// tween off screen
		iTween.MoveTo (gameObject, new Vector3 (gameObject.transform.position.x, (float)tk2dCamera.Instance.nativeResolutionHeight + 130, gameObject.transform.position.z), 1);
		
		GenerationManager.generationToggle = true;
	}

}
