using UnityEngine;

/// <summary>
/// Holds inspector references only; Start and Update do nothing.
/// </summary>
public class StageClearEffect : MonoBehaviour
{
	public GameObject CrackerL;
	public GameObject CrackerR;
	public GameObject PaperEmitter;
	public float PaperEmitDelay;
	private float mStartTime;
	
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
