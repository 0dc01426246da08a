using UnityEngine;

public class Squirrel : MonoBehaviour {
	
	public float runSideStartZ;
	public float runSideEndZ;
	public float runSpeed = 4;
	
	// runs across the road to its curb, facing the way it runs
	void Update ()
	{
		if (UIControl.paused)
		{
			return;
		}
		
		gameObject.GetComponent<tk2dSprite>().FlipX = runSideEndZ < runSideStartZ;
		Vector3 p = transform.position;
		transform.position = new Vector3 (p.x, p.y, Mathf.MoveTowards (p.z, runSideEndZ, runSpeed * Time.deltaTime));
	}
}
