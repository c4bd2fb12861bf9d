/*
 * Sound cues: switches the background music to Stage, and plays two one-shot sound effects.
 */
using UnityEngine;

public class OpeningCamera : MonoBehaviour {
    public void switchBGM() {
    	SoundPool.StopBGM();
    	SoundPool.PlayBGM( "Stage" );
    }
    
    public void playCutin() {
		SoundPool.Play( "06_ChargeComp" );
	}
    
    public void playBung() {
		SoundPool.Play( "27_EnemyBulletHit" );
	}
}
