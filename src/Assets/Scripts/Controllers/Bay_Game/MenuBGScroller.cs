using UnityEngine;

public class MenuBGScroller : MonoBehaviour {
	
	int dir;

	// Use this for initialization
	void Start () {
		dir = 60;	
	}
	
	// Update is called once per frame
	void Update () {
	
		// change direction if needed
		if (gameObject.transform.position.x <= -1400 || gameObject.transform.position.x >= 0)
		{
			dir = (gameObject.transform.position.x >= 0) ? -Mathf.Abs(dir) : Mathf.Abs(dir);
		}
	
		gameObject.transform.Translate (new Vector3 (dir, 0, 0) * Time.deltaTime);
	}
}
