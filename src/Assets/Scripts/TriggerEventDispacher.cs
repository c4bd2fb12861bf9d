/*
 * Forwards trigger entries as an OnTriggerEnter message to the object given to Setup; before
 * Setup, nothing is sent.
 */
using UnityEngine;

public class TriggerEventDispacher : MonoBehaviour
{
	public void Setup( GameObject iTarget )
	{
		mTarget = iTarget;
	}
	
	private GameObject mTarget;
	
	void Awake()
	{
		mTarget = null;
	}
	
	void OnTriggerEnter(Collider iCollider)
	{
		if ( mTarget != null )
		{
			mTarget.SendMessage( "OnTriggerEnter", iCollider );
		}
	}
}
