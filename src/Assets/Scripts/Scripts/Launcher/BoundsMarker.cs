/*
 * Draws an editor wire rectangle sized to the tk2dCamera's native resolution, with its lower-left
 * corner at this object's position.
 */
using UnityEngine;

public class BoundsMarker : MonoBehaviour {
	float width, height;
	void OnDrawGizmos () {
		tk2dCamera tkcam = GetComponent<tk2dCamera>();
		width = tkcam.nativeResolutionWidth;
		height = tkcam.nativeResolutionHeight;
		Gizmos.DrawWireCube(new Vector3(width/2 + transform.position.x, height/2 + transform.position.y, 0), new Vector3(width, height, 1));
	}
}
