/*
 * Plays an opening sequence of still images, each paired with its own camera animation. Start
 * hides every image and shows the first. Once a camera animation ends, the letterbox bars hide and
 * a touch or left click moves on. After the last image the object destroys itself. It then begins
 * the stage, or, when marked by SetCreateFromOption, calls CloseMovieRequest on the Menu_Option
 * given to SetOptionWindowRef.
 */
using UnityEngine;

public class Opening : MonoBehaviour {

    public GameObject   openingCamera;
    public GameObject[] Images;
    public GameObject   barTop;
    public GameObject   barBottom;
    private bool        isCreateFromOption;
    
    private int mIndex = -1;
    private Menu_Option mOption = null;
    public void SetCreateFromOption(bool flag) {
		this.isCreateFromOption = flag;
	}
    
    public void SetOptionWindowRef(Menu_Option obj) {
		this.mOption = obj;
	}
    
    void Start() {
        for ( int i = 0; i < Images.Length; i++ )
        {
            Images[i].active = false;
        }
        
        this.Next();
    }
    
	// Update is called once per frame
	void Update () {
        if ( !openingCamera.animation.isPlaying )
        {
            barTop.active    = false;
            barBottom.active = false;
        }
        
        if ( !openingCamera.animation.isPlaying )
        {
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
                this.Next();
        }
	}
    
    void    Next()
    {
        // Index 0 plays Opening_001 and index 1 plays Opening_002. With no images, the first call
        // already ends the sequence.
        ++mIndex;
        if ( mIndex >= Images.Length )
        {
            Destroy( gameObject );
            if ( !this.isCreateFromOption ) {
                GameManager.BeginStage();
            }else {
                this.mOption.CloseMovieRequest();
            }
            return;
        }

        barTop.active    = true;
        barBottom.active = true;

        if ( mIndex >= 1 )
        {
            Images[mIndex-1].active = false;
        }

        Images[mIndex].active   = true;

        openingCamera.animation.Play("Opening_00" + (mIndex + 1) );
        
        SoundPool.Play( "27_EnemyBulletHit" );
    }
}
