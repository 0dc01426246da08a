using UnityEngine;

public class Squirrel : MonoBehaviour {
	
	public float runSideStartZ;
	public float runSideEndZ;
}
