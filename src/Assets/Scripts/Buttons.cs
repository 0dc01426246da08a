/*
 * Fades the left and right arrow buttons out a few seconds after they appear. The pause button
 * instead sets the shared UIControl.pauseDown flag when clicked or tapped.
 */
using UnityEngine;
using System.Collections;

public class Buttons : MonoBehaviour {

	/// <summary>
	/// Caches the sprite's colour so that SetButtonAlpha can change only the alpha and keep the
	/// red, green and blue values.
	/// </summary>
	Color spriteCol = new Color();
	public enum ButtonType {
		leftArrow = 1, rightArrow = 2, pause = 3
	}

	public ButtonType btype = ButtonType.leftArrow;

	void Start () {
		spriteCol = gameObject.GetComponent<tk2dSprite>().color;
		if (btype == ButtonType.leftArrow || btype == ButtonType.rightArrow) {
			StartCoroutine("FadeOutButton");
		}
	}

	void OnMouseUp () {
		if (btype == ButtonType.pause) { 
			UIControl.pauseDown = true; 
		}
	}
	void SetButtonAlpha (float val) {
		spriteCol = new Color(spriteCol.r, spriteCol.g, spriteCol.b, val);
		gameObject.GetComponent<tk2dSprite>().color = spriteCol;
	}
	/// <summary>
	/// Waits 3 seconds. Then iTween drives a value from 1 to 0 over 1 second with easeOutQuad and
	/// passes each step to SetButtonAlpha.
	/// </summary>
	IEnumerator FadeOutButton () {
		yield return new WaitForSeconds(3f);
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 1, "to", 0, "time", 1,
	    	"onupdatetarget", gameObject,
			"onupdate", "SetButtonAlpha",
			"easetype", iTween.EaseType.easeOutQuad
		));
		yield return new WaitForSeconds(2f);
	}
}
