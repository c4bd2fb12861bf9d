/*
 * Eases the object toward TargetPosition while core's animation is idle, and after lifetime
 * seconds triggers a pooled 2D effect and destroys itself.
 */
using UnityEngine;

public class ScoreStoneEffect : MonoBehaviour
{
    public Vector3 TargetPosition;
    public GameObject core;
    private Vector3 mVelocity;
    private float mStartTime;
    public float lifetime;
    public float speed;
    public float deltaY;

    void Start()
    {
        mStartTime = Time.time;
        transform.Translate( new Vector3(0f,deltaY,0f) );
    }
    void Update()
    {
        if ( !core.animation.isPlaying )
        {
            // The timer starts in Start, so time spent while core's animation plays still counts
            // toward lifetime.
            if (Time.time - mStartTime > lifetime)
            {
                EffectPool.Generate2DEffect();
                Destroy(gameObject);
            }
            // Lerping from the current position covers a fixed fraction each frame, so motion
            // slows near the target.
            transform.position = Vector3.Lerp(transform.position, TargetPosition, Time.deltaTime * speed);
        }
    }
}
