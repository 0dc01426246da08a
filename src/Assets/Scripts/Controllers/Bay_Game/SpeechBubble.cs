/*
 * Shows a short-lived bubble. Start picks one of four messages at random and starts a coroutine
 * that fades sprite and text from alpha 1 to 0 over 1 s through SetButtonAlpha. The object is
 * destroyed after 1 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeechBubble : MonoBehaviour {
	
	public tk2dTextMesh textBox;
	
	Color spriteCol;
	
	void SetButtonAlpha (float val)
	{
		spriteCol = new Color (spriteCol.r, spriteCol.g, spriteCol.b, val);
		gameObject.GetComponent<tk2dSprite>().color = spriteCol;
		textBox.color = spriteCol;
	}
	
	IEnumerator FadeOutButton ()
	{
		yield return new WaitForSeconds (0);
		
		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 0, "time", 1, "onupdatetarget", gameObject, "onupdate", "SetButtonAlpha", "easetype", iTween.EaseType.easeOutQuad));
		yield return new WaitForSeconds (2);
	}
	
	// Use this for initialization
	void Start () {
		
		List<string> hitMessage = new List<string> ();
		hitMessage.Add ("OI!");
		hitMessage.Add ("AY!");
		hitMessage.Add ("NO!");
		hitMessage.Add (":(");
		
		
		// Captured before the fade so SetButtonAlpha keeps the sprite's own RGB and changes only
		// alpha.
		spriteCol = gameObject.GetComponent<tk2dSprite>().color;
		
		StartCoroutine ("FadeOutButton");
		
		// Random.Range with int arguments excludes the upper bound, giving an index from 0 to 3.
		textBox.text = hitMessage[Random.Range (0,hitMessage.Count)];
		textBox.Commit ();
		Destroy(gameObject, 1);
		
	}
}
