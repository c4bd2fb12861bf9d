/*
 * Eases the icon toward its target, then after lifetime seconds lights a stone, fades out and
 * stops its particles. Once the fade ends, it adds a pooled point and destroys itself.
 */
using UnityEngine;

public class ScoreStoneIcon : MonoBehaviour
{
	public Vector3 TargetPosition;
	private float mStartTime;
	public float lifetime;
	public float speed;
	
	private bool IsFinished;

	void Start ()
	{
		mStartTime = Time.time;
		TargetPosition.z -= 1;
		IsFinished = false;
	}
	void Update ()
	{
		if ( Time.time - mStartTime > lifetime )
		{
			if ( !IsFinished )
			{
				EffectPool.LightStone();
				animation.Play("ScoreStone_FadeOut");
				IsFinished = true;
				// Setting IsFinished first makes this branch run once, so LightStone and the fade
				// start only a single time.
				GetComponentInChildren< ParticleEmitter >().emit = false;
			}
			else if ( IsFinished && !animation.isPlaying )
			{
				GameData.AddPoint( PointPool.PopPoint() );
				Destroy(gameObject);
			}
		}
		// Movement runs every frame, including during the fade.
		transform.position = Vector3.Slerp(transform.position, TargetPosition, Time.deltaTime * speed);
	}
}
