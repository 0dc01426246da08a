/*
 * Base for AIEntity states: Start caches the AIEntity on the same GameObject, and every hook does
 * nothing unless overridden.
 */
using UnityEngine;

public class BaseState : MonoBehaviour
{
	protected AIEntity entity;
		
	public virtual void Start() {
		entity = gameObject.GetComponent<AIEntity>();
	}
	
	public virtual void enterState() {}	
	public virtual void execute() {}
	public virtual void exitState() {}
	
	public virtual void OnHit( GameObject gameObject ) {}
}
