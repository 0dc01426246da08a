/*
 * Ties an analytics session to the app lifecycle through FlurryWrapper: it is opened on start and
 * on resume, and closed on pause and on quit.
 */
using UnityEngine;

public class FlurryInitialiser : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		FlurryWrapper.StartSession("YOUR_FLURRY_API_KEY", false, false, false);
		Debug.Log("Gimme dat Flurry.");
	}

	private void OnApplicationQuit () {
		FlurryWrapper.EndSessionAndroid();
		Debug.Log("No more Flurry, please.");
	}

	private void OnApplicationPause(bool pause){
		if (pause) {
			FlurryWrapper.EndSessionAndroid();
			Debug.Log("Hold on to that Flurry for a second.");
		}
		else{
			FlurryWrapper.StartSession("YOUR_FLURRY_API_KEY", false, false, false);
		}
	}

}
