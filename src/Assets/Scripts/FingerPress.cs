/*
 * Turns each frame's touches into the shared UIControl.leftDown and rightDown flags, using one of
 * two layouts chosen by the static modeToggle. Mode A splits the screen at its vertical midline.
 * Mode B splits it along a diagonal through the player's screen position and treats a band around
 * that diagonal as no input. Start resets modeToggle and sets the band width before Update uses
 * them. A touch count other than one or two clears both flags.
 */
using UnityEngine;

public class FingerPress : MonoBehaviour {

	public Transform player;
	public static bool modeToggle = false; // true == A, false == B

	/// <summary>
	/// A point counts as the right side when its x offset from the player is at least its y offset,
	/// that is, on or below the 45-degree line through the player. An offset of (30, 10) gives true
	/// and (10, 30) gives false.
	/// </summary>
	bool DiagonalCheck (Vector3 testPosition) {
		Vector3 playerLocation = Camera.main.WorldToScreenPoint(player.transform.position);
		float relativeX = testPosition.x - playerLocation.x;
		float relativeY = testPosition.y - playerLocation.y;

		return (relativeX >= relativeY) ? true : false;
	}
	/// <summary>
	/// True when relativeX - relativeY lies within plus or minus size, a band along the same
	/// diagonal. With size 40, an offset of (50, 20) gives a distance of 30, which falls inside the
	/// band.
	/// </summary>
	bool DiagonalCheckLeverage (Vector3 testPosition, float size) {
		Vector3 playerLocation = Camera.main.WorldToScreenPoint(player.transform.position);
		float relativeX = testPosition.x - playerLocation.x;
		float relativeY = testPosition.y - playerLocation.y;
		float distance = relativeX - relativeY;
		if (distance >= -1f * size && distance <= size) {
			return true;
		}
		return false;
	}
	bool DiagonalCheck (Vector3 testPosition, Vector3 playa) {
		float relativeX = testPosition.x - playa.x;
		float relativeY = testPosition.y - playa.y;
		return (relativeX >= relativeY) ? true : false;
	}
	bool LineCheck (Vector3 testPosition) {
		Vector3 playerLocation = new Vector3(Screen.width/2, Screen.height/2, 0);
		float relativeX = testPosition.x - playerLocation.x;
		float relativeY = testPosition.y - playerLocation.y;

		return (4 * relativeX >= relativeY) ? true : false;
	}
	/// <summary>
	/// Half-width of the mode B dead band in pixels, one 25th of the screen width. A screen 1000
	/// pixels wide gives 40.
	/// </summary>
	static int s_controlModeBLeverage;
	void Start () {
		modeToggle = false;
		s_controlModeBLeverage = Screen.width/25;
	}
	void Update () {
		// MODE A
		if (modeToggle) {
			if (Input.touchCount == 0) {
				UIControl.leftDown = false;
				UIControl.rightDown = false;
			}
			// single finger press
			else if (Input.touchCount == 1) {
				Touch currentTouch = Input.GetTouch(0);
				// A touch exactly on the midline counts as left.
				if (currentTouch.position.x <= Screen.width/2) {
					UIControl.leftDown = true;
					UIControl.rightDown = false;
				} else {
					UIControl.leftDown = false;
					UIControl.rightDown = true;
				}
			}
			// two finger press
			else if (Input.touchCount == 2) {
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);
				// Fingers on opposite halves cancel out. A touch exactly on the midline satisfies
				// both comparisons, so any pair that includes such a touch ends here. The else
				// branch is therefore reached only when both touches are strictly on the same
				// side.
				if ((touch1.position.x <= Screen.width/2 && touch2.position.x >= Screen.width/2) ||
					(touch2.position.x <= Screen.width/2 && touch1.position.x >= Screen.width/2)) {
					UIControl.leftDown = false;
					UIControl.rightDown = false;
				} else {
					if (touch1.position.x <= Screen.width/2) {
						if (touch2.position.x <= Screen.width/2) {
							UIControl.leftDown = true;
							UIControl.rightDown = false;
							return;
						}
					} 
					if (touch1.position.x >= Screen.width/2) {
						if (touch2.position.x >= Screen.width/2) {
							UIControl.leftDown = false;
							UIControl.rightDown = true;
						}
					}
				}
				
			}
			// more than two fingers
			else {
				UIControl.leftDown = false;
				UIControl.rightDown = false;
			}
		}
		// MODE B
		else {
			if (Input.touchCount == 0) {
				UIControl.leftDown = false;
				UIControl.rightDown = false;
			}
			// single finger press
			else if (Input.touchCount == 1) {
				ControlModeBSinglePoint(Input.GetTouch(0));
			}
			// two finger press
			else if (Input.touchCount == 2) {
				Touch touch1 = Input.GetTouch(0);
				Touch touch2 = Input.GetTouch(1);
				// A finger inside the diagonal band is ignored and the other finger is judged as a
				// single touch. If both fingers are in the band, the first check wins and the
				// second finger, judged alone, clears both flags.
				if (DiagonalCheckLeverage(touch1.position, s_controlModeBLeverage)) {
					ControlModeBSinglePoint(touch2);
					return;
				}
				if (DiagonalCheckLeverage(touch2.position, s_controlModeBLeverage)) {
					ControlModeBSinglePoint(touch1);
					return;
				}
				// have to run checks to see if both fingers on the same side of the screen
				if (!DiagonalCheck(touch1.position) && DiagonalCheck(touch2.position) ||
					!DiagonalCheck(touch2.position) && DiagonalCheck(touch1.position)) {
					UIControl.leftDown = false;
					UIControl.rightDown = false;
				}
				// when both are on the upper side, decrease lane
				else if (!DiagonalCheck(touch1.position) && !DiagonalCheck(touch2.position)) {
					UIControl.leftDown = true;
					UIControl.rightDown = false;
				}
				else if (DiagonalCheck(touch1.position) && DiagonalCheck(touch2.position)) {
					UIControl.leftDown = false;
					UIControl.rightDown = true;
				}
				
			}
			// more than two fingers
			else {
				UIControl.leftDown = false;
				UIControl.rightDown = false;
			}
		}
	}
	/// <summary>
	/// Shared by the one-finger case and the two-finger case where one finger sits in the band. A
	/// touch inside the band clears both flags; otherwise its side of the diagonal picks left or
	/// right.
	/// </summary>
	void ControlModeBSinglePoint(Touch currentTouch) {
		if (DiagonalCheckLeverage(currentTouch.position, s_controlModeBLeverage)) {
			UIControl.leftDown = false;
			UIControl.rightDown = false;
			return;
		}
		if (!DiagonalCheck(currentTouch.position)) {
			UIControl.leftDown = true;
			UIControl.rightDown = false;
		} else {
			UIControl.rightDown = true;
			UIControl.leftDown = false;
		}
	}
}
