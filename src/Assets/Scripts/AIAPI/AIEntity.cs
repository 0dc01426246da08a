/*
 * Runs a state machine: changeState exits the current state, saves it as previousState, then
 * enters the new one; Update calls the current state's execute each frame.
 */
using UnityEngine;

public class AIEntity : MonoBehaviour
{
	public BaseState currentState;
	public BaseState previousState;
	public BaseState globalState;
	
	public void changeState( BaseState newState ) {
		if ( currentState != null ) {
			currentState.exitState();
			previousState = currentState;
		}
		
		if ( newState != null ) {
			currentState = newState;
			currentState.enterState();
		} else {
			Debug.LogError( "Trying to enter null state" );
		}
	}
	
	public virtual void Update() {
		if ( currentState != null ) {
			currentState.execute();
		}
	}
}
