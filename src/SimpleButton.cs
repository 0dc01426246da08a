/*
 * Turns a tk2d sprite into a clickable button by using Unity mouse events on its collider. While
 * the pointer hovers or presses, it shows the sprite named "<object name>_down", and it returns to
 * "<object name>_up" on exit or release. It does this only when the sprite and both named frames
 * exist. A completed click sends "buttonPressed" with the button itself to uiManagerObject, which
 * is how UIControl.buttonPressed receives clicks. catchMouseEvents turns off enter, down and click
 * handling. isButtonActive only blocks the message.
 */
using System;
using UnityEngine;


public class SimpleButton : MonoBehaviour
{
    public GameObject uiManagerObject; // Object that will receive a "buttonPressed" message when the button is pressed.
    public bool small;
    private bool isButtonActive = true;
    public bool catchMouseEvents = true;
	
    // gets if both states of the button exist
    private bool CheckForSprite()
    {
        if (gameObject.GetComponent<tk2dSprite>() == null) { return false; }
        // GetSpriteIdByName returns -1 for a name missing from the sprite collection.
        if (gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName(gameObject.name + "_down") == -1) { return false; }
        if (gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName(gameObject.name + "_up") == -1) { return false; }
        return true;
    }

    void OnMouseEnter()
    {
        if (!catchMouseEvents) { return; }
        if (CheckForSprite()) {
            gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_down");
        }
    }

    void OnMouseExit()
    {
        if (CheckForSprite()) {
            gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_up");
        }
    }

    void OnMouseDown()
    {
        if (!catchMouseEvents) { return; }
        if (CheckForSprite()) {
            gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_down");
        }
    }

    void OnMouseUpAsButton()
    {
        if (!catchMouseEvents) { return; }
        if (isButtonActive) {
            // DontRequireReceiver means no error is raised if the target has no buttonPressed
            // method.
            uiManagerObject.SendMessage("buttonPressed", this, SendMessageOptions.DontRequireReceiver);
        }
        if (CheckForSprite()) {
            gameObject.GetComponent<tk2dSprite>().SetSprite(gameObject.name + "_up");
        }
    }

    public void setButtonActive()
    {
        isButtonActive = true;
        tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
        if (sprite != null) {
            sprite.color = new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Dims a sliced sprite to 75% alpha; clicks still swap sprites but send no message.
    /// </summary>
    public void setButtonInactive()
    {
        isButtonActive = false;
        tk2dSlicedSprite sprite = GetComponent<tk2dSlicedSprite>();
        if (sprite != null) {
            sprite.color = new Color(1, 1, 1, .75f);
        }
    }

    /// <summary>
    /// Writes to the first tk2dTextMesh found on this object or its children.
    /// </summary>
    public void setText(string text)
    {
        GetComponentInChildren<tk2dTextMesh>().text = text;
        GetComponentInChildren<tk2dTextMesh>().Commit();
    }
	
}
