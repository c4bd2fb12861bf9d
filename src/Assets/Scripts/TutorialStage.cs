/*
 * Drives the in-stage tutorial next to the Stage on the same GameObject. Update waits three
 * seconds at the start and while the Opening menu is open, then shows events in order by mIndex.
 * Events 0 to 2 and 5 to 6 appear as soon as the previous tutorial object is gone; 3 and 4 wait
 * for the stage's wave index and a delay; 7 waits until at most three enemies remain. Pausing
 * events stop the game until their object is gone, and the first sub-weapon button stays locked
 * until mIndex reaches 6.
 */
using UnityEngine;

[System.Serializable]
public class TutorialEvent
{
	public GameObject Item;
	public GameObject SubItem;
	public float Interval;
	public bool IsPause;
}

public class TutorialStage : MonoBehaviour
{
	public TutorialEvent[] events;
	
	public GameObject CurrentTutorial;
	public GameObject CurrentSubItem;
	
	private Stage stage;

	private float mStartTime;
	private int mIndex;

	// Use this for initialization
	void Start ()
	{
	    mStartTime = Time.time;
		stage = GetComponent<Stage>();
		EL_Singleton< GUIManager >.GetInstance().SubWeaponController_000.GetComponent< SubWeaponController >().isLocked = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( mIndex == 0 && Time.time - mStartTime < 3.0f ) { return; }  	
	    if ( GUIManager.GetMenu("Opening").IsOpen() ) { return; }  	
	    
		// Destroy Current Tutorial
		if ( CurrentTutorial == null )
		{
			// Once the shown object is gone, its sub item is removed and a paused game resumes.
			// While it exists, mStartTime keeps resetting, so the delays for events 3 and 4 count
			// from when it closed.
			if ( CurrentSubItem != null )
			{
				Destroy( CurrentSubItem );
			}
			
			if ( GameManager.IsPause() == true )
			{
				Resume();
				mStartTime = Time.time;
			}
		}
		else
		// Reserve Timer
		{
			mStartTime = Time.time;
		}
		
		if ( mIndex == 0 || mIndex == 1 || mIndex == 2 || ( mIndex >= 5 && mIndex <= 6 ) )
		{
			// Next Timing
			if ( CurrentTutorial == null && mIndex < events.Length )
			{
				CurrentTutorial = Instantiate( events[ mIndex ].Item ) as GameObject;
				UpdateLocalizedFontColor(CurrentTutorial);

				if ( events[ mIndex ].SubItem != null ) {
					CurrentSubItem = Instantiate( events[ mIndex ].SubItem ) as GameObject;
				}
				
				if ( events[ mIndex ].IsPause == true )
				{
					if ( events[ mIndex ].SubItem == null ) {
						ScreenFilter.StartGray();
					}
					Pause();
				}

				mIndex ++;
				mStartTime = Time.time;
			}
		}

		// Example: once the wave index reaches 2, event 3 appears after 5 seconds with no tutorial
		// open; event 4 needs wave index 3 and 8 seconds.
		if ( mIndex == 3 && stage.GetWaveIndex() >= 2 && Time.time - mStartTime > 5.0f )
		{
			CurrentTutorial = Instantiate( events[ mIndex ].Item ) as GameObject;
			UpdateLocalizedFontColor(CurrentTutorial);
			CurrentSubItem 	= Instantiate( events[ mIndex ].SubItem )  as GameObject;
			Pause();
			mStartTime = Time.time;
			mIndex ++;
		}
		
		if ( mIndex == 4 && stage.GetWaveIndex() >= 3 &&  Time.time - mStartTime > 8.0f )
		{
			CurrentTutorial = Instantiate( events[ mIndex ].Item ) as GameObject;
			UpdateLocalizedFontColor(CurrentTutorial);
			CurrentSubItem 	= Instantiate( events[ mIndex ].SubItem ) as GameObject;
			Pause();
			mStartTime = Time.time;
			mIndex ++;
		}
		
		if ( mIndex == 7 && EnemyPool.GetCount() <= 3 )
		{
			CurrentTutorial = Instantiate( events[ mIndex ].Item ) as GameObject;
			UpdateLocalizedFontColor(CurrentTutorial);
			ScreenFilter.StartGray();
			Pause();
			mIndex ++;
		}
		
		if ( mIndex >= 6 )
		{
			EL_Singleton< GUIManager >.GetInstance().SubWeaponController_000.GetComponent< SubWeaponController >().isLocked = false;
		}

	}
	
	public void Pause()
	{
		GameManager.Pause( true );
	}
	
	public void Resume()
	{
		ScreenFilter.Reset();
		GameManager.Pause( false );
	}
	
	private void UpdateLocalizedFontColor(GameObject obj) {
		// Language index 0 keeps the prefab's colours; any other language sets every child
		// SpriteText to black.
		if (Property.LanguageIndex == 0) {
			return ;
		}
		
		Color fontColor = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
		SpriteText[] spriteTexies = obj.GetComponentsInChildren<SpriteText>();

		if (spriteTexies != null)
		{
			foreach (SpriteText spriteText in spriteTexies)
			{
				spriteText.color = fontColor;
			}
		}
	}
}
