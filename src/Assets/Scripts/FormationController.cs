/*
 * Spawns one formation's enemies over time for a wave: each Execute call spawns the points now
 * due, advances its clock by one time step, and returns false once all points have been spawned.
 */
using UnityEngine;


public class FormationController
{

	private Formation mFormation;
	private Enemy mEnemy;
	private int mIndex;
	private float mSeconds;


	public FormationController(Enemy iEnemy, Formation iFormation)
	{
		mEnemy = iEnemy;
		mFormation = iFormation;
		mIndex = 0;
		mSeconds = 0.0f;
	}

	public bool Execute()
	{
		if (mIndex >= mFormation.Points.Length) {
			return false;
		}
		// A random formation spawns one randomly picked point and is then marked finished by
		// moving the index to the end.
		if (mFormation.IsRandom) {
            Generate(mFormation.Points[UnityEngine.Random.Range(0, mFormation.Points.Length)]);
			mIndex = mFormation.Points.Length;
		} else {
			// Points must be sorted by Seconds because the loop stops at the first point not yet
			// due; with a 0.25 step, points at 0 and 0.5 spawn on the first and third calls.
			while (mIndex < mFormation.Points.Length) {
				FormationPoint point = mFormation.Points[mIndex];
				if (point.Seconds > mSeconds) {
					break;
				}
				Generate(point);
				mIndex ++;
			}
		}
		mSeconds += GameManager.GetTimeStep();
		return true;
	}
	private void Generate(FormationPoint iPoint)
	{
		EnemyPoints.GenerateEnemy(mEnemy, iPoint.PointNumber);
	}
}
