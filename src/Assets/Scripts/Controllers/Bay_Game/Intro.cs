/*
 * Plays a timed intro, then loads the roller scene. Awake flips the ixteren logo's alpha and sets
 * the background's alpha to 0. Start then schedules a flip of both logos at 1 s. At 1.5 s it
 * starts the loading object's slide to y -77 and the background fade-in, each lasting 1.5 s, and
 * at 3 s it loads the next scene. Because ixteren is flipped in both Awake and Start, it ends back
 * at the alpha it started with.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {
	
	public GameObject telrinia;
	public GameObject ixteren;
	public GameObject bg;
	public GameObject loading;
	
	void AdjustOpacity (float val)
	{
		// set the opacity
		tk2dSprite bgsprite = bg.GetComponent<tk2dSprite>();
		bgsprite.color = new Color (bgsprite.color.r,bgsprite.color.g,bgsprite.color.b, val);
	}
	
	void Fade ()
	{
		// tween the opacity from 0 - 1
		Hashtable h = new Hashtable ();
		h.Add ("from", 0);
		h.Add ("to", 1);
		h.Add ("time", 1.5f);
		// iTween calls AdjustOpacity by name on this object with each value from 0 to 1, so
		// renaming the method stops the fade.
		h.Add ("onupdate", "AdjustOpacity");
		iTween.ValueTo (gameObject, h);
	}
	
	void ToggleFub ()
	{
		tk2dSprite fubsprite = telrinia.GetComponent<tk2dSprite>();
		// Only an alpha of exactly 0 or 1 is flipped; any other alpha is left unchanged.
		if (fubsprite.color.a == 0)
		{
			fubsprite.color = new Color (fubsprite.color.r, fubsprite.color.g, fubsprite.color.b, 1);
		}
		else if (fubsprite.color.a == 1)
		{
			fubsprite.color = new Color (fubsprite.color.r, fubsprite.color.g, fubsprite.color.b, 0);
		}
	}
	
	void ToggleIXTEREN ()
	{
		tk2dSprite bkssprite = ixteren.GetComponent<tk2dSprite>();
		if (bkssprite.color.a == 0)
		{
			bkssprite.color = new Color (bkssprite.color.r, bkssprite.color.g, bkssprite.color.b, 1);
		}
		else if (bkssprite.color.a == 1)
		{
			bkssprite.color = new Color (bkssprite.color.r, bkssprite.color.g, bkssprite.color.b, 0);
		}
	}
	
	void ToggleLoading ()
	{
		iTween.MoveTo (loading, new Vector3 (loading.transform.position.x, -77, loading.transform.position.z), 1.5f);
	}
	
	void MoveOnUp ()
	{
		Application.LoadLevel("roller");
	}
	
	void Awake ()
	{
		ToggleIXTEREN ();
		// start with bg opacity at zero
		AdjustOpacity(0);
	}
	
	
	void Start ()
	{
		// show the first logo
		Invoke ("ToggleFub", 1);
		// toggle the second logo
		Invoke ("ToggleIXTEREN", 1);
		// animate loading
		Invoke ("ToggleLoading", 1.5f);
		// fade in
		Invoke ("Fade", 1.5f);
		// move to next scene.
		Invoke ("MoveOnUp", 3);
	}
}
