/*
 * Counts hits that come close together as a combo and adds the count to GameData as points once no
 * hit arrives within ComboSuccessSpan seconds. The static Add goes through the singleton to
 * AddPoint. AddPoint restarts the timer, shows the label from the second hit on, picks a blink
 * animation and updates the number. Update adds the points and hides the label when the time span
 * runs out.
 */
using UnityEngine;

public class ComboNumber : EL_Singleton<ComboNumber>
{
	public GameObject	NumberLabel;
	public GameObject	ComboLabel;
	
	private int		mScore = 0;
	public float	ComboSuccessSpan;
	
	private SpriteText	mNumberText;

	private float		mStartTime;
		
	protected override void Initialize()
	{
		mNumberText = (SpriteText)NumberLabel.GetComponent("SpriteText");
		// Starts hidden, so Update does not run until a combo of two hits makes it visible.
		gameObject.SetActiveRecursively(false);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Update only runs while the object is active, so it adds only combos of two or more hits;
		// a single hidden hit is added by the next AddPoint.
		if ( Time.time - mStartTime > ComboSuccessSpan )
		{	
			GameData.AddPoint( mScore );
			mScore = 0;

			gameObject.SetActiveRecursively(false);
		}	
	}
	
	public static void Add()
	{	
		ComboNumber.GetInstance().AddPoint();
	}
	
	public void AddPoint()
	{	
		// 表示されなかった1ヒットは、時間切れならここで精算する
		if ( gameObject.active == false && Time.time - mStartTime > ComboSuccessSpan )
		{
			GameData.AddPoint( mScore );
			mScore = 0;
		}
		mScore++;
		
		// The label appears only on the second hit. It starts at zero scale so that the
		// Combo_FadeIn animation can grow it from nothing.
		if( mScore >= 2 && gameObject.active == false )
		{
			gameObject.transform.localScale = Vector3.zero;
			gameObject.SetActiveRecursively( true );
			animation.Play( "Combo_FadeIn" );
		}
		
		mStartTime = Time.time;
		
		// Example: hit 10 plays the scale-up blink; hits 20, 30 and so on play the rotating
		// version; every other hit plays the plain blink. No new blink starts while one is still
		// playing.
		if ( NumberLabel.animation.isPlaying == false )
		{
			if ( mScore == 10 )
			{
				NumberLabel.animation.Play( "Score_BlinkScaleUp" );
			}
			else
			if ( mScore % 10 == 0 )
			{
				NumberLabel.animation.Play( "Score_BlinkScaleUpRotate" );
			}
			else
			{
				NumberLabel.animation.Play( "Score_Blink" );
			}
		}
		
		mNumberText.Text = mScore.ToString();
	}
}
