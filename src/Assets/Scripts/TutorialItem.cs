using UnityEngine;

public class TutorialItem : MonoBehaviour
{	
	// Update is called once per frame
	void Update ()
	{
		// Destroys itself once its animation stops, including on the first frame if nothing is
		// playing.
		if ( !animation.isPlaying )
		{
			Destroy( gameObject );
		}	
	}
}
