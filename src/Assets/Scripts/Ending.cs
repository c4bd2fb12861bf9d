/*
 * Steps through the ending images one tap at a time. Each Next shows the next image, hides the
 * previous one, shows the letterbox bars, plays the matching camera animation and a sound. Taps
 * are ignored while that camera animation plays, and the bars hide once it stops. After the last
 * image, it either asks the option window to close the movie or opens the main menu and destroys
 * itself, depending on SetCreateFromOption.
 */
using UnityEngine;

public class Ending : MonoBehaviour
{
	public GameObject	openingCamera;
	public GameObject	[]Images;
	
	/// <summary>
	/// Starts at -1 so that the first Next call, from Start, shows image 0.
	/// </summary>
	private int	mIndex = -1;
	
	public	GameObject	barTop;
	public	GameObject	barBottom;
	
	private bool isCreateFromOption = false;
	private Menu_Option mOption;
	
	public void SetCreateFromOption(bool flag)
	{
		isCreateFromOption = flag;
	}
	public void SetOptionWindowRef(Menu_Option obj)
	{
		mOption = obj;
	}
	
	// Use this for initialization
	void Start()
	{
		for ( int i = 0; i < Images.Length; ++ i )
		{
			Images[i].active = false;
		}
		Next();
	}
	
	void Update()
	{
		if ( openingCamera.animation.isPlaying == false )
		{
			barTop.active = false;
			barBottom.active = false;
		}
		// Check for tapping the screen
		if ( openingCamera.animation.isPlaying == false )
		{
			if ( ( Input.touchCount > 0 && Input.GetTouch( 0 ).phase == TouchPhase.Began ) || Input.GetMouseButtonDown( 0 ) )
			{
				Next();
			}
		}
	}
	
	private void Next()
	{
		mIndex ++;
		
		if ( mIndex >= Images.Length )
		{
			// When the flag is set, mOption must already be assigned through SetOptionWindowRef.
			if (isCreateFromOption) {
				mOption.CloseMovieRequest();
			} else {
				GUIManager.OpenMenu("MainMenu", gameObject, true, true);
				Destroy( gameObject );
			}
			return;
		}
		
		barTop.active = true;
		barBottom.active = true;
		
		
		if ( mIndex >= 1 )
		{
			// 俺の一つ前厄介払い
			Images[mIndex-1].active = false;
		}
		Images[mIndex].active = true;
		
		// The clip name adds the one-based number straight after Ending_00. Example: index 0 plays
		// Ending_001, and index 9 would ask for Ending_0010.
		openingCamera.animation.Play( "Ending_00" + (mIndex+1) );
		SoundPool.Play( "27_EnemyBulletHit" );
	}
	
}
