/*
 * Spawns one good, bad or roadside object at a given point. Each is a clone of its template,
 * turned toward the camera, parented under its group transform and given one of four sprite names
 * picked at random. Start finds the good and bad parents by scene object name, so those objects
 * must exist. roadsideObjParent comes only from the inspector.
 */
using UnityEngine;

public class WildcardObjectGenerator : MonoBehaviour {
	private GameObject newObj;
	public Transform goodObjParent;
	public Transform badObjParent;
	public Transform roadsideObjParent;
	public GameObject goodObj;
	public GameObject badObj;
	public GameObject roadsideObj;
	

	void Start () {
		goodObjParent = GameObject.Find("Good Objects").transform;
		badObjParent = GameObject.Find("Bad Objects").transform;
	}

	// good objects
	public void SpawnGoody (Vector3 spawnPoint) {
		newObj = (GameObject)Instantiate(goodObj, spawnPoint, Quaternion.Euler(0, 0, 0));
		newObj.transform.LookAt(Camera.main.transform.position);
		newObj.transform.parent = goodObjParent;

		tk2dSprite sprite = newObj.GetComponent<tk2dSprite>();
		// Random.Range(0, 4) with integers returns 0 to 3, so each of the four cases is equally
		// likely.
		int tnum = Random.Range(0, 4);
		string temp = string.Empty;
		switch (tnum) {
			case 0: temp = "noola"; break;
			case 1: temp = "myrtle"; break;
			case 2: temp = "sonianerves"; break;
			case 3: temp = "meenameander"; break;
		}
		sprite.SetSprite(temp);
	}
	// bad objects
	public void SpawnBaddy (Vector3 spawnPoint) {
		// The starting rotation is replaced by the LookAt call on the next line.
		newObj = (GameObject)Instantiate(badObj, spawnPoint, Quaternion.Euler(90, 270, 0));
		newObj.transform.LookAt(Camera.main.transform.position);
		newObj.transform.parent = badObjParent;
		
		tk2dSprite sprite = newObj.GetComponent<tk2dSprite>();
		int tnum = Random.Range(0, 4);
		string temp = string.Empty;
		switch (tnum) {
			case 0: temp = "councilorcowdrey"; break;
			case 1: temp = "mussutussimus"; break;
			case 2: temp = "stan"; break;
			case 3: temp = "mac"; break;
		}
		sprite.SetSprite(temp);
	}
	// roadside objects
	public void SpawnRoadSide (Vector3 spawnPoint) {
		// Keeps the spawn point's x and y but pins z to 6.5, whatever z was passed in.
		Vector3 repositionedSpawnPoint = new Vector3(spawnPoint.x, spawnPoint.y, 6.5f);
		newObj = (GameObject)Instantiate(roadsideObj, repositionedSpawnPoint, Quaternion.Euler(0, 0, 0));

		newObj.transform.LookAt(Camera.main.transform.position);
		newObj.transform.parent = roadsideObjParent;
		
		tk2dSprite sprite = newObj.GetComponent<tk2dSprite>();
		int tnum = Random.Range(0, 4);
		string temp = string.Empty;
		switch (tnum) {
			case 0: temp = "bustop"; break;
			case 1: temp = "lampost"; break;
			case 2: temp = "bin1"; break;
			case 3: temp = "bin2"; break;
			default: temp = string.Empty; break;
		}
		sprite.SetSprite(temp);
	}
}
