/*
 * Steps through the main-menu tutorial highlights. Each item gives the y positions of a bottom bar
 * and a top bar plus a GameObject to show, and ActivateItem places both bars and shows only that
 * item's object. Next advances Index and activates the next item while one exists. Hide turns off
 * both bars and the items. Update destroys the menu once Index runs past the list, or when a click
 * or touch begins while item 2 is shown.
 */
using UnityEngine;

[System.Serializable]
public class TutorialMenuItem
{
	public float BarBottomY;
	public float BarTopY;
	public GameObject Item;
	
}

public class TutorialMenu : EL_Singleton< TutorialMenu >
{
	public TutorialMenuItem[] items;
	public int Index;
	public GameObject bottom;
	public GameObject top;
	public Menu_MainMenu mainMenu;
	private float mTime;
		
	//----------------------------------------------------------------
	// Initialize
	//================================================================
	protected override void Initialize()
	{
		// Only the first three items are touched here, in ActivateItem and in Hide, so items needs
		// at least three entries or indexing throws.
		for ( int i = 0; i < 3; ++i )
		{
			items[i].Item.SetActiveRecursively(false);
		}
		ActivateItem(Index);
	}
    
    public void Update()
    {
    	if ( Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
    	{
    		if ( Index == 2 )
    		{
				Destroy (this.gameObject);
    		}
    	}
		if ( Index >= items.Length )
		{
			Destroy (gameObject);
		}
    }
    
    public static void Next()
    {
    	TutorialMenu instance = EL_Singleton< TutorialMenu >.GetInstance();
    	if ( instance == null ) { return; }
    	instance.Index ++;
    	if ( instance.Index < instance.items.Length ) { instance.ActivateItem(instance.Index); }
    }
    
    public static void Hide()
    {
    	TutorialMenu instance = EL_Singleton< TutorialMenu >.GetInstance();
    	if ( instance == null ) { return; }

    	instance.bottom.active = false;
    	instance.top.active = false;

		for ( int i = 0; i < 3; ++i )
		{
			instance.items[i].Item.SetActiveRecursively(false);
		}
    }
    
    public void ActivateItem( int index )
    {

		TutorialMenuItem item = items[index];
		
		bottom.active = true;
		Vector3 pos = bottom.transform.localPosition;
		pos.y = item.BarBottomY;
		bottom.transform.localPosition = pos;
		top.active = true;
		pos = top.transform.localPosition;
		pos.y = item.BarTopY;
		top.transform.localPosition = pos;
		

		
		for ( int i = 0; i < 3; ++i )
		{
			if ( i == index )
			{
				items[i].Item.SetActiveRecursively(true);
			}
			else
			{
				items[i].Item.SetActiveRecursively(false);
			}
		}
	    	
		mTime = Time.time;
    }
    
}
