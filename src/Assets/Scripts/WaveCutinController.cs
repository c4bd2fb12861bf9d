/*
 * Drives the wave cut-in: it shows the wave number as text and plays its animation clip, fetching
 * the Animation component on the first play.
 */
using UnityEngine;


public class WaveCutinController : MonoBehaviour
{
	public SpriteText StageNumber;

	private Animation mAnimation;
	
	void Start()
	{
	}

	public void SetWaveNumber(int waveNo)
	{
		StageNumber.Text = waveNo.ToString();
	}
	public void PlayEffect()
	{
		if (mAnimation == null) {
			mAnimation = gameObject.GetComponent<Animation>();
		}
		mAnimation.Play("Cutin_EnemyWave");
	}
}
