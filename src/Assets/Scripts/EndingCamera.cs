/*
 * Hides the congratulation, thank-you and ED3_1 objects at Start. playCutin and playBung show them
 * again with a sound. showMessage sets only the two message roots active, not their children.
 */
using UnityEngine;

public class EndingCamera : MonoBehaviour {
	public GameObject	Conguratulation;
	public GameObject	Thankyou;
	
	public GameObject	ED3_1;
	
	
	// Use this for initialization
	public void Start () {
		Conguratulation.SetActiveRecursively(false);
		Thankyou.SetActiveRecursively(false);
		ED3_1.SetActiveRecursively(false);
	}
	public void playCutin()
	{
		SoundPool.Play( "06_ChargeComp" );
		Conguratulation.SetActiveRecursively(true);
		Thankyou.SetActiveRecursively(true);
	}
	public void playBung()
	{
		SoundPool.Play( "27_EnemyBulletHit" );
		ED3_1.SetActiveRecursively(true);
	}
	public void showMessage()
	{
		Conguratulation.active = true;
		Thankyou.active = true;
	}
}
