/*
 * Plays its clip once; after the clip's length in frame time, it replays when the AudioSource
 * loops, otherwise destroys its GameObject.
 */
using UnityEngine;

public class OneShotSE : MonoBehaviour
{
	public AudioClip SE;
	
	float mLength;
	float mSeconds;

	void Start ()
	{
		mLength = SE.length;
		mSeconds = 0f;
		audio.PlayOneShot( SE );
	}
		
	void Update ()
	{	
		if ( mSeconds >= mLength )
		{
			if ( audio.loop ) { LoopRestart(); }
			else			  { Destroy(gameObject); }
		}
		
		mSeconds += Time.deltaTime;
	}
	
	void LoopRestart()
	{
		mSeconds = 0f;
		audio.PlayOneShot( SE );
	}
}
