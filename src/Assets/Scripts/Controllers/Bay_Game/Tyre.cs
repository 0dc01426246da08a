/*
 * Waits until its timer, advanced each unpaused frame, reaches the delay set through its setters,
 * then rolls toward negative x at rollSpeed units a second.
 */
using UnityEngine;

public class Tyre : MonoBehaviour {
	
	public float rollSpeed = 10;
	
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
	
	// waits its delay, then rolls toward the player
	void Update ()
	{
		if (UIControl.paused)
		{
			return;
		}
		
		delayTimer += Time.deltaTime;
		if (delayTimer >= delayDuration)
		{
			transform.position = transform.position + new Vector3 (-rollSpeed * Time.deltaTime, 0, 0);
		}
	}
}
