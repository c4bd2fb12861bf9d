/*
 * Runs one wave: it spawns the wave's formation RepeatCount times, RepeatSpan seconds apart, keeps
 * each FormationController ticking until it is done, and returns false once every repeat has
 * spawned and finished.
 */
using System.Collections.Generic;
using UnityEngine;


public class WaveController
{

	private Wave mWave;
	private Enemy mEnemy;
	private float mSeconds;
	private int mCount;
	private List<FormationController> mFormationControllers;


	public WaveController(Wave iWave)
	{
		mWave = iWave;
		mEnemy = null;
		// Starting the timer at RepeatSpan makes the first formation spawn on the first Execute
		// call; with a span of 1 and a step of 0.5, spawns happen on calls 1, 3 and 5.
		mSeconds = mWave.RepeatSpan;
		mCount = 0;
		mFormationControllers = new List<FormationController>();
        int enemyID = mWave.EnemyIDs[UnityEngine.Random.Range(0, mWave.EnemyIDs.Length)];
		mEnemy = Enemies.GetEnemy(enemyID);
	}
	public bool Execute()
	{
		if (mCount < mWave.RepeatCount) {
			mSeconds += GameManager.GetTimeStep();
			if (mSeconds >= mWave.RepeatSpan) {
				Formation formation = Formations.GetFormation(mWave.FormationID);
				mFormationControllers.Add(
					new FormationController(mEnemy, formation));
				mCount ++;
				mSeconds = 0.0f;
				if (mWave.IsRandom) {
                    int enemyID = mWave.EnemyIDs[UnityEngine.Random.Range(0, mWave.EnemyIDs.Length)];
					mEnemy = Enemies.GetEnemy(enemyID);
				}
			}
		} else if (mFormationControllers.Count == 0) {
			return false;
		}
		for (int i = 0; i < mFormationControllers.Count; i ++) {
			if (!mFormationControllers[i].Execute()) {
				// Finished controllers are set to null during the loop and removed afterwards, so
				// indexes stay valid while the list is being iterated.
				mFormationControllers[i] = null;
			}
		}
		mFormationControllers.RemoveAll(IsNull);
		return true;
	}

	private static bool IsNull(FormationController iTarget)
	{
		return (iTarget == null);
	}
}
