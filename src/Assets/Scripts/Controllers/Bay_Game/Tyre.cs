using UnityEngine;

public class Tyre : MonoBehaviour {
	
	float delayTimer;
	float delayDuration;
	
	public void setDelayTimer (float val)
	{
		delayTimer = val;
	}
	
	public void setDelayDuration (float val)
	{
		delayDuration = val;
	}
}
