/*
 * Shows a localized tutorial dialog that slides in and out. Start fills each label from
 * GameString, keeps the placed position as the target, shifts the dialog by MoveX and eases it
 * back. OnPressButton moves the target MoveX the other way, and the dialog destroys itself half a
 * second later.
 */
using UnityEngine;

[System.Serializable]
public class SpriteTextSet
{
	public SpriteText Label;
	public string key;
}

public class TutorialDialog : MonoBehaviour
{
 	public SpriteTextSet[] TextList;
	public float MoveSpeed;
	public float MoveX;
	
	private float mStartTime;
	private Vector3 mTarget;
	private int mState;
	
	void Start ()
	{
		foreach (SpriteTextSet set in TextList)
		{
			set.Label.Text = GameString.GetString(set.key);
		}
		
		
		// State 1 slides in, state 2 idles after half a second, and state 3 slides out and ends in
		// destruction.
		mState		= 1; // Move
		mTarget 	= gameObject.transform.localPosition;
		mStartTime 	= Time.time;
		gameObject.transform.Translate( new Vector3( MoveX, 0.0f,0.0f ) );
	}
	
	void OnPressButton()
	{
		mState		= 3; // Move
		mStartTime 	= Time.time;
		mTarget.x  -= MoveX;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if ( mState == 1 ) // Move
		{
			gameObject.transform.localPosition =  Vector3.Lerp(gameObject.transform.localPosition, mTarget, Time.deltaTime * MoveSpeed);
			
			if ( Time.time - mStartTime > 0.5f )
			{	mState = 2; }
		}
		if ( mState == 3 ) // Move
		{
			gameObject.transform.localPosition =  Vector3.Lerp(gameObject.transform.localPosition, mTarget, Time.deltaTime * MoveSpeed);
			
			if ( Time.time - mStartTime > 0.5f )
			{	Destroy( gameObject ); }
		}
	}
}
