using UnityEngine;
using System.Collections;

public class EnvironmentManager : MonoBehaviour {

	public GameObject roadSection;		//prefab for a section of the road
	public GameObject template;			//gameobject for the road slice under which new slices are to assigned and instantiated

	public static int setBack = 20;		//the offset of the new slice to be generated
	public static int sectionsGenerated;
	public static int nextSlice;			//id for next slice to be instantiated
	public GameObject noteBox;
	public static int spawnDistance = 60;
	public static int parkIterator = 1;
	public static int poolSlices = 4;	//Number of road slice objects to be pooled

	private string[] sequenceSlices;	//for debugging the tile sequence
	private GameObject[] allSlices;		//the gameobject array storing all the road slices

	public static string zone;
	public static int zonePeriod = 30;
	private bool rainbowAllowed = false;	//if rainbow zone has been encountered before
	private bool zoneTrigger;

	// Use this for initialization
	void Start () {
		allSlices = new GameObject[poolSlices];
		rainbowAllowed = false;
		zoneTrigger = true;
		sectionsGenerated = 0;

		for(int i = 0 ; i < poolSlices ; i ++){
			allSlices[i] = (GameObject)(Instantiate(roadSection, new Vector3(template.transform.position.x + setBack * i, template.transform.position.y, template.transform.position.z), Quaternion.identity));
			RoadSectionScroller sectionScroller = allSlices[i].GetComponent<RoadSectionScroller>();
			sectionScroller.sliceID = i;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!HudManager.gameOver && zoneTrigger){
			Invoke("ChooseZone", zonePeriod);
			zoneTrigger = false;
		}
		else if(HudManager.gameOver){
			CancelInvoke("ChooseZone");
			zoneTrigger = true;
		}
	}


	IEnumerator NewZone(string zoneName){
		noteBox.GetComponent<tk2dSprite>().SetSprite(zoneName);
		iTween.MoveTo(noteBox, new Vector3(noteBox.transform.position.x, 50f, noteBox.transform.position.z), 3f);
		yield return new WaitForSeconds(5f);
		iTween.MoveTo(noteBox, new Vector3(noteBox.transform.position.x, -150f, noteBox.transform.position.z), 3f);
	}

	void ChooseZone(){
		if(!UIControl.paused && !HudManager.gameOver){
			int option = Random.Range(0, 3);
			float rainProbability = 0.1f;		//Probability of rainbow zone
			string curZone = string.Empty;

			zonePeriod = 30;

			//randomize between the zones
			switch(option){
			case 0:{
					curZone = "street";
					if(Random.Range(0f, 1f) < rainProbability && rainbowAllowed){
						curZone = "rainbow";
						zonePeriod = 10;
					}
					break;
				}
			case 1:{
					curZone = "park";
					if(Random.Range(0f, 1f) < rainProbability && rainbowAllowed){
						curZone = "rainbow";
						zonePeriod = 10;
					}
					break;
				}
			case 2:{
					curZone = "industrial";
					if(Random.Range(0f, 1f) < rainProbability && rainbowAllowed){
						curZone = "rainbow";
						zonePeriod = 10;
					}
					break;
				}
			default:
				break;
			}


			//make a new zone announcement
			if(curZone != zone){
				StartCoroutine(NewZone(curZone));
			}

			zone = curZone;
		}
		rainbowAllowed = true;
		Invoke("ChooseZone", zonePeriod);
	}
}
