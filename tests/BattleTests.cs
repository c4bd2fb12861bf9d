using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a stage: waves, enemies, shots, sub weapons, winning, losing and pausing.</summary>
public class BattleTests
{
	/// <summary>
	/// GetComponentsInChildren builds a new array on every call, so each call sees the enemies
	/// spawned or destroyed since the last frame.
	/// </summary>
	static EnemyController[] Enemies() { return EL_Singleton<EnemyPool>.GetInstance().GetComponentsInChildren<EnemyController>(); }

	static void StartStage(int iStage)
	{
		Play.Fresh();
		Play.StatusScreen(iStage, 0);
		Play.Tap("MainMenu/Start");
		Assert.True(GameManager.IsStage());
	}

	[Fact]
	public void ANewPlayerWinsStageOneStandingStillAndNextAddsTheBonuses()
	{
		StartStage(1);
		Stage aStage = EL_Singleton<GameManager>.GetInstance().GetComponentInChildren<Stage>();
		Assert.Equal(0, aStage.GetWaveIndex());
		Assert.True(Play.Until(() => aStage.GetWaveIndex() == 1, 5.0f));
		Assert.True(Play.Until(() => EnemyPool.GetCount() > 0, 5.0f));
		Assert.False(aStage.IsFinish());
		Assert.Equal("1", Play.Text("WaveNumber"));
		Assert.True(Play.Until(() => aStage.IsFinish(), 60.0f));
		Assert.Equal(aStage.WavePoints.Length, aStage.GetWaveIndex());
		Assert.Equal(aStage.GetTotalSeconds(), aStage.GetSeconds());
		Assert.True(Play.Opened("Win", 60.0f));
		Assert.True(GameData.GetPoint() > 0);
		int aStones = GameData.GetPoint();
		// The life bonus is 350 scaled by the HP share left, then truncated. For example, 73 of
		// 100 HP gives (int)(350 * 0.73) = 255, and the total label must then read stones + 350 +
		// 255.
		int aLife = (int)(350 * ((float)Player.GetHP() / Player.GetMaxHP()));
		Host.Wait(4.0f);
		Assert.Equal((aStones + 350 + aLife).ToString(), Play.Text("TotalValue"));
		Assert.Equal("350", Play.Text("StageBonusValue"));
		Assert.Equal(aLife.ToString(), Play.Text("LifeBonusValue"));

		Play.Tap("Next");
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.False(GameManager.IsStage());
		// Next stores the progress: both the current stage and GetStage(0) become 2, and the
		// stones now include both bonuses.
		Assert.Equal(2, GameData.GetStage());
		Assert.Equal(aStones + 350 + aLife, GameData.GetPoint());
		Assert.Equal(2, GameData.GetStage(0));
		Assert.Empty(PlayerLoop.Errors);
	}

	[Fact]
	public void DamageKnocksBackAndKillsEnemiesForStonesAndCombo()
	{
		StartStage(1);
		// A disabled behaviour fails Runs, so the loop stops calling the player controller's
		// Update, LateUpdate and OnGUI; only the Damage calls below hurt enemies.
		Player.GetController().SetAttack(false);
		Player.GetController().enabled = false;
		Assert.True(Play.Until(() => Enemies().Count(e => e.transform.position.z < 12.0f) >= 2, 20.0f));
		EnemyController[] aNear = Enemies().Where(e => e.transform.position.z < 12.0f).ToArray();
		EnemyController aEnemy = aNear[0];
		int aHP = aEnemy.GetHP();
		float aZ = aEnemy.transform.position.z;
		// The second argument pushes the enemy back, and one frame later its z has grown.
		Assert.True(aEnemy.Damage(1, 5.0f));
		Assert.Equal(aHP - 1, aEnemy.GetHP());
		PlayerLoop.Frame();
		Assert.True(aEnemy.transform.position.z > aZ);

		int aStones = GameData.GetPoint();
		// Dealing the starting HP, one more than is left, kills the enemy. A dead enemy then
		// refuses damage, and Damage returns false.
		Assert.True(aEnemy.Damage(aHP, 0.0f));
		Assert.True(aEnemy.IsDead());
		Assert.Equal(EnemyAction.DETH, aEnemy.GetAction());
		Assert.False(aEnemy.Damage(1, 0.0f));
		Assert.True(aNear[1].Damage(aNear[1].GetHP(), 0.0f));
		Assert.Equal("2", EL_Singleton<ComboNumber>.GetInstance().NumberLabel.GetComponent<SpriteText>().Text);
		Assert.True(Play.Until(() => aEnemy == null, 2.0f));
		Host.Wait(3.0f);
		// After the 3 s wait, the stones must hold both ScorePoint values plus 2, which the test
		// expects from the two-kill combo.
		Assert.Equal(aStones + aEnemy.ScorePoint + aNear[1].ScorePoint + 2, GameData.GetPoint());
	}

	[Fact]
	public void StageCorrectionsScaleEnemiesFromTheirStage()
	{
		Play.Fresh();
		Assert.Null(StageCorrections.GetStageCorrection(0));
		StageCorrection aFirst = StageCorrections.GetStageCorrection(1);
		StageCorrection aLate = StageCorrections.GetStageCorrection(300);
		Assert.NotSame(aFirst, aLate);
		GameData.SetStage(300);
		Assert.True(aLate.GetHP(100) > aFirst.GetHP(100));
		Assert.True(aLate.GetSpeed(1.0f) > aFirst.GetSpeed(1.0f));
		Assert.True(aLate.GetExtraSpeedGainRate() > 1.0f);
	}

	[Fact]
	public void DoingNothingLosesALateStageAndRetryCountsAndRestarts()
	{
		StartStage(150);
		Assert.True(Play.Opened("Lose", 90.0f));
		Assert.True(GameManager.IsPause());
		Assert.Equal(0, Player.GetHP());
		// Retry is counted once, closes Lose and restarts the stage at full HP.
		Play.Tap("Retry");
		Assert.Equal(1, GameData.GetRetry());
		Assert.True(GameManager.IsStage());
		Assert.False(Play.IsOpen("Lose"));
		Assert.Equal(Player.GetMaxHP(), Player.GetHP());
	}

	[Fact]
	public void LosingShowsTheStagesMessageAndBackReturnsToTheStatusScreen()
	{
		StartStage(5);
		Assert.True(Play.Until(() => EnemyPool.GetCount() > 0, 10.0f));
		Player.SetHP(0);
		Assert.True(Play.Opened("Lose", 5.0f));
		// Taps that land are expected to give null, as the icon and OK presses in these tests
		// show. Here Pause must not take the tap while Lose is open.
		Assert.NotNull(Host.Tap("Pause"));
		// The message label is non-empty exactly when stage 5 has a game-over message.
		Assert.Equal(GameOverMessages.GetGameOverMessage(5).Length > 0, Play.Text("GameOverMessageText").Length > 0);
		Assert.Equal("Stones earned", Play.Text("GetStone"));
		Play.Tap("Lose/Back");
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.False(GameManager.IsStage());
		Assert.Equal(1, GameData.GetRetry());
		Assert.Equal(5, GameData.GetStage());
	}

	[Fact]
	public void PauseFreezesTheGameUntilResumedAndItsRetryAndBackWork()
	{
		StartStage(2);
		Assert.True(Play.Until(() => EnemyPool.GetCount() > 0, 10.0f));
		Play.Tap("Pause");
		Assert.True(Play.IsOpen("Pause"));
		Assert.True(GameManager.IsPause());
		Assert.NotNull(Host.Press("SubWeaponIcon_101b(Clone)"));
		Vector3 aPosition = Enemies()[0].transform.position;
		Host.Wait(2.0f);
		// Two paused seconds leave the first enemy exactly where it was, and one second after
		// Resume it has moved.
		Assert.Equal(aPosition, Enemies()[0].transform.position);
		Play.Tap("Resume");
		Assert.False(GameManager.IsPause());
		Host.Wait(1.0f);
		Assert.NotEqual(aPosition, Enemies()[0].transform.position);

		Play.Tap("Pause");
		Play.Tap("Pause/Retry");
		Assert.True(GameManager.IsStage());
		Assert.Equal(1, GameData.GetRetry());
		// The condition never holds, so Until serves as a plain 4 s wait before pausing again.
		Play.Until(() => false, 4.0f);
		Play.Tap("Pause");
		Play.Tap("Pause/Back");
		Assert.True(Play.IsOpen("MainMenu"));
		Assert.False(Play.IsOpen("Pause"));
		Assert.False(GameManager.IsStage());
	}

	[Fact]
	public void ASubWeaponIsPlacedWhereTheFingerLetsGoChargesAgainAndThePlayerStillMoves()
	{
		StartStage(2);
		SubWeaponController aController = EL_Singleton<GUIManager>.GetInstance().SubWeaponController_000.GetComponent<SubWeaponController>();
		Assert.Equal(101, aController.GetSubWeapon().ID);
		Assert.True(Play.Until(() => aController.IsUsable() && Enemies().Length > 0, 20.0f));
		Assert.Null(Host.Press("SubWeaponIcon_101b(Clone)"));
		Assert.NotNull(GameObject.Find("SubWeaponMarker(Clone)"));
		// On the 480 by 800 screen with its origin at the bottom-left, (240, 430) is the
		// horizontal middle just above half height. Letting go there places the weapon, and the
		// next frame removes the marker.
		Host.Move(240.0f, 430.0f);
		Host.Release();
		PlayerLoop.Frame();
		Assert.Null(GameObject.Find("SubWeaponMarker(Clone)"));
		GameObject aPlaced = EL_Singleton<GameManager>.GetInstance().SubWeapons[0];
		Assert.Equal("SubWeapon_101(Clone)", aPlaced.name);
		Assert.Equal(0.0f, aController.GetChargeRate());
		Assert.True(Play.Until(() => aPlaced == null, 5.0f));
		Assert.Empty(PlayerLoop.Errors);

		// the camera is back where it was, so the player still moves toward the finger
		Transform aPlayer = Player.GetController().transform;
		float aX = aPlayer.position.x;
		// x 420 lies right of the centre at 240, so holding there for 1 s must move the player
		// more than 0.5 to the right.
		Host.Press(420.0f, 300.0f);
		Host.Wait(1.0f);
		Host.Release();
		Assert.True(aPlayer.position.x > aX + 0.5f);
	}

	[Fact]
	public void AnEnemyKilledInTheFrameItAppearsDies()
	{
		StartStage(1);
		Player.GetController().SetAttack(false);
		// global:: is needed because this class's static Enemies() method hides the type of that
		// name. The enemy is made directly at point 0 instead of coming from a wave.
		GameObject aEnemy = EnemyPoints.GenerateEnemy(global::Enemies.GetEnemy(1), 0);
		Vector3 aPosition = aEnemy.transform.position + Vector3.up * 0.6f;
		// One bullet is made per attack's worth of HP. For example, HP 5 and attack 2 give i = 0,
		// 2, 4: three bullets for 6 damage. All of them and the enemy are new in the same frame,
		// so StartNew starts them together at the top of the next Frame.
		for (int i = 0; i < aEnemy.GetComponent<EnemyController>().GetHP(); i += Player.GetAttack())
		{
			Object.Instantiate(Resources.Load("Bullets/Bullet_001"), aPosition, Quaternion.identity);
		}
		Assert.True(Play.Until(() => aEnemy == null, 5.0f));
	}

	[Fact]
	public void AFullyUpgradedPlayerWinsTheLastStageByAutoPlay()
	{
		Play.Fresh();
		Host.Boot(true);
		// The callback sets every skill to its top level, unlocks every weapon, buys every sub
		// weapon and sets the three sub weapon slots to types 3, 4 and 5.
		Play.LoadSlot(300, 0, () =>
		{
			foreach (Skill aSkill in Skills.GetSkills()) Player.SetSkillLevel(aSkill.ID, aSkill.Levels.Length);
			foreach (Weapon aWeapon in Weapons.GetWeapons()) aWeapon.IsUnlocked = true;
			foreach (SubWeapon aSubWeapon in SubWeapons.GetSubWeapons()) aSubWeapon.IsPurchased = true;
			for (int i = 0; i < 3; i++) Player.SetSubWeaponTypeID(i, i + 3);
		});
		Assert.True(Play.Until(() => Play.IsOpen("Win"), 200.0f));
		Assert.Equal(6, Player.GetWeaponID());
		Assert.Equal(0, GameData.GetRetry());
	}

	[Fact]
	public void WinningAnUnlockStageGivesItsWeaponAndTheReviewIsAskedOnceAtStage22()
	{
		StartStage(21);
		int aUnlock = EL_Singleton<GameManager>.GetInstance().GetComponentInChildren<Stage>().UnlockWeaponID;
		AndroidJavaClass.Calls.Clear();
		GameManager.ToWin();
		Assert.True(Play.IsOpen("Win"));
		Assert.Equal(aUnlock > 0, Host.IsShown(EL_Singleton<GUIManager>.GetInstance().NewWeapon));
		Play.Until(() => false, 3.0f);
		Play.Tap("Next");
		Assert.Equal(22, GameData.GetStage());
		Assert.True(GameData.IsReviewed());
		Assert.Equal(1, AndroidJavaClass.Calls.Count(c => c == "AppHelper.goReview"));

		// Finds the first stage from 1 to 300 whose prefab unlocks a weapon. {0:000} pads the
		// number, so stage 7 loads "Stages/Stage_007".
		int aStage = Enumerable.Range(1, 300).First(s => ((GameObject)Resources.Load(string.Format("Stages/Stage_{0:000}", s))).GetComponent<Stage>().UnlockWeaponID > 0);
		int aWeapon = ((GameObject)Resources.Load(string.Format("Stages/Stage_{0:000}", aStage))).GetComponent<Stage>().UnlockWeaponID;
		GameData.SetStage(aStage);
		Play.Tap("MainMenu/Start");
		Play.Until(() => false, 5.0f);
		Assert.True(Host.IsShown(EL_Singleton<GUIManager>.GetInstance().RewardWeapon));
		GameManager.ToWin();
		Assert.True(Weapons.GetWeapon(aWeapon).IsUnlocked);
		Assert.True(Host.IsShown(EL_Singleton<GUIManager>.GetInstance().NewWeapon));
		Play.Until(() => false, 3.0f);
		Player.SetSubWeaponTypeID(0, 0);
		Player.SetSubWeaponTypeID(1, 1);
		Play.Tap("Next");
		Assert.True(GameManager.GetNewWeaponFlag());
		Assert.True(Host.IsShown(GUIManager.GetMenu("MainMenu").GetComponent<Menu_MainMenu>().NewWeaponFrame));
		// goReview still has exactly one call, so the review is asked only once.
		Assert.Equal(1, AndroidJavaClass.Calls.Count(c => c == "AppHelper.goReview"));
		Play.Tap("SubWeaponIcon_1/SelectSubWeapon");
		Assert.True(Play.IsOpen("SelectSubWeapon"));
	}
}
