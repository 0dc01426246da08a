using UnityEngine;

public class CoinGenerator : MonoBehaviour {

	public float delay;
	public float probability;		//probability for one coin to be spawned

	public Transform coinObjParent;		//transform of the parent empty gameobject
	public Transform coin;				//coin gameobject to be spawned

	// Use this for initialization
	void Start () {
		InvokeRepeating("generator", 0, delay);
	}

	void generator(){	
		float curProb = Random.Range(0f, 1f);
		if(curProb < probability){
			GameObject clone = ((Transform)(Instantiate(coin, new Vector3(Random.Range(50, 60), 1.8f, Random.Range(-5f, 1f)), Quaternion.identity))).gameObject;
			clone.transform.LookAt(Camera.main.transform.position);
			clone.transform.parent = coinObjParent;
		}

		if(delay >= 0.0f){
			delay -= 0.001f;
		}
	}
}
