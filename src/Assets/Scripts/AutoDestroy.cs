/*
 * Destroys its GameObject once the GameManager time steps added up since Awake reach
 * DestroySeconds; the check runs before each frame's step is added.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{

	public float DestroySeconds = 0f;

	private float mSeconds = 0f;


	void Awake ()
	{
		mSeconds = 0f;
	}

	void Update ()
	{
		if ( DestroySeconds <= mSeconds )
		{
			Object.Destroy( gameObject );
		}

		mSeconds += GameManager.GetTimeStep();
	}
}
