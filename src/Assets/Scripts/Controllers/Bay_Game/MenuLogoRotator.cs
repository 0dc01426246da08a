using UnityEngine;

public class MenuLogoRotator : MonoBehaviour {
	
	public float dir = 0.1f;
	public float radAngle = 0.1f;

	// Update is called once per frame
	void Update () {
	

		// change direction at the limits
		if (gameObject.transform.rotation.z <= -radAngle || gameObject.transform.rotation.z >= radAngle)
		{
			dir *= -1;
		}
	
		gameObject.transform.Rotate (new Vector3 (0, 0, dir));

	}
}
