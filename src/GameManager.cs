/*
 * Runs the stage lifecycle and the game clock as a singleton. BeginStage loads and instantiates
 * the stage prefab under this object, freezes the camera animation and starts an asynchronous
 * asset unload. Update then starts play once that unload is done, the start UI is hidden and the
 * game is not paused. LateUpdate counts frames, moves StageStep with stage progress, and decides
 * loss (HP 0) or win (stage finished with no enemies or effects for a short wait). Win and lose
 * open result menus, and closing either one ends the stage, saves while keeping the slot, and
 * pauses.
 */
using System;

using UnityEngine;
using System.Collections;

public class GameManager : EL_Singleton<GameManager> {

	// ステージの情報.
	private const string STAGE_RESOURCE_PATH_FORMAT = "Stages/Stage_{0:000}";
	// ステージをクリアしてからリザルトを出すまでの時間(秒).
	private const float STAGE_WIN_WAIT_SECONDS = 1.0f;
	// FPSの移動平均を取る回数.
	private const int FPS_SAMPLING_COUNT = 120;
	
	// スクリーン.
	public Transform StageStep;
	/// <summary>
	/// LateUpdate moves StageStep between these two local positions in proportion to elapsed stage
	/// time.
	/// </summary>
	public Vector3 StageStepMin;
	public Vector3 StageStepMax;


	/// <summary>
	/// Set by ToWin when the stage unlocks a weapon; only SetNewWeaponFlag changes it.
	/// </summary>
	static bool sNewWeaponFlag = false;

	#region private variable
	// 新規武装のアイコン.
	private Transform mNewWeaponIcon;

	private bool mAppPause = false;

	// 選択武器.
	public static GameObject sWeaponObject = null;
	// サブウェポン.
	public GameObject[] SubWeapons = new GameObject[3];
	#endregion
	#region static,member variable
	// 指定するフレームレート.
	private static int sFPS = 0;
	// フレームカウント(だったはず)
	private static int sFrameCount = 0;
	// 1フレームの経過秒数.
	private static float sTimeStep = 0.0f;
	// 現在プレイ中のステージ.
	private static Stage sCurrentStage = null;
	// リザルトフラグ.
	private static bool sIsResult = false;
	// ポーズフラグ.
	private static bool sIsPause = false;
	// ゲーム開始処理中だけ立つフラグ.
	// 動的リソース取得処理が非同期で来るので
	// ロード完了までは立っている.
	private static bool sIsBeginProcess = false;
	// 未使用の動的リソース解放用オブジェクト.
	// 非同期で解放したいため.
	private static AsyncOperation sUnloadOperation = null;
	// ステージ開始時のポイント.
	private static int sStartStagePoint = 0;
	// 負けフラグ.
	private static bool sIsLose = false;
	/// <summary>
	/// Seconds, summed in sTimeStep units, for which the win conditions have held without a break.
	/// </summary>
	private float mStageWinWaitSeconds = 0.0f;
	// FPSの値を間に挟んで移動平均にするための容器.
	private int[] mFPSSamples = null;
	/// <summary>
	/// Next write position in mFPSSamples; the average is recomputed only when this reaches the end
	/// of the buffer.
	/// </summary>
	private int mFPSIndex = 0;
	
	private int mAverageFPS = 0;
	
	
	private static int sFpsSamplingCount = FPS_SAMPLING_COUNT;
	#endregion
	

	#region function
	public static int GetFPS(){
		return sFPS;
	}
	// フレームカウント(だったはず)
	public static int GetFrameCount()	{
		return sFrameCount;
	}

	// Pause中は0を返す.
	public static float GetTimeStep()	{
		// Returns 0 while paused, so anything scaled by the step does not advance.
		return sIsPause ? 0.0f : sTimeStep;
	}
	// 経過時間(秒).
	public static float GetTime(){
		// Counts every LateUpdate, paused or not, divided by the target FPS; e.g. 300 frames at 60
		// FPS give 5 seconds, so this measures frames, not real time.
		return (float)((double)sFrameCount / sFPS);
	}
	// ゲームがステージプレイ中かどうか.
	public static bool IsStage()	{
		return sCurrentStage != null;
	}
	// ポーズフラグ.
	public static bool IsPause(){
		return sIsPause;
	}

	// ステージ開始時のポイント.
	public static int GetStartStagePoint() {
		return sStartStagePoint;
	}
	public static bool GetNewWeaponFlag(){
		return sNewWeaponFlag;
	}
	public static void SetNewWeaponFlag(bool flag){
		sNewWeaponFlag = flag;
	}

	// ステージを開始する.
	#region BeginStage
	public static void BeginStage(){
		// ポイント追加数をクリアする.
		PointPool.Reset();
		
		// スクリーンを透明にする.
		ScreenFilter.Reset();
		
		// 二重でステージを始めないようにする.
		if (sCurrentStage != null){
			// The point pool and screen filter above are reset even when this early return is
			// taken.
			return;
		}

		// とりあえず、武装解除する.
		EL_Singleton<GUIManager>.GetInstance().RewardWeapon.SetActiveRecursively(false);

		// Stored before the stage starts, so GetStartStagePoint reports the score the stage began
		// with.
		sStartStagePoint = GameData.GetPoint();

		// 計算する.
		Player.CalculateStatus(null);
		Player.InitializationForTheStage();
		
		Player.GetController().UpdateWeapon();
		// 武器の射程を弾に反映する.
		Game.CurrentBulletDistance = Player.GetWeapon().Distance;
		
		// GUIの状態を初期化する.
		GUIManager.InitializationForTheStage();
		
		// ステージ用のオブジェクトを生成する.
		Stage stageController
			= (Stage)Resources.Load(string.Format(STAGE_RESOURCE_PATH_FORMAT, GameData.GetStage())
			, typeof(Stage));
		// The prefab path pads the stage number, so stage 7 loads "Stages/Stage_007".
		sCurrentStage = (Stage)Instantiate(stageController);
		// ステージはゲームマネージャをの子として配置しておく.
		sCurrentStage.transform.parent = EL_Singleton<GameManager>.GetInstance().transform;
		
		// The stage is now a child of this object, so this broadcast and later OnGamePause
		// broadcasts reach it.
		Pause(false);
		
		GameCamera.SetResult(false);
		
		// プレイヤ開始.
		Player.GetController().StartStage();
		
		// つまりスタート動作時はモーション停止中
		EL_FrameAnimation animation	= EL_Singleton<GameCamera>.GetInstance().GetComponent<EL_FrameAnimation>();
		// The camera's frame animation stays paused until Update sees the unload finish and
		// unpauses it.
		animation.SetPause(true);
		
		// Update polls this operation's isDone before starting the stage.
		sUnloadOperation = Resources.UnloadUnusedAssets();
		
		EL_Singleton<GUIManager>.GetInstance().StartStageUI.Setup(GameData.GetStage());
		
		// 開始動作を開始する(時間停止中も動作するように、アニメーション完了は監視しない)
		sIsBeginProcess = true;
		sIsLose = false;
		
		Menu_MainMenu.ShopBlinkLose = false;
		
		EL_Singleton<GUIManager>.GetInstance().Main_ScoreLabel.Text = 0.ToString();

		// BGM再生
		SoundPool.StopBGM();
		SoundPool.PlayBGM("Stage");
		
		EL_Singleton<GUIManager>.GetInstance().Warning.SetActiveRecursively(false);
		
		// ここでフレームレートを変更
		UpdateFPS(60);
		
		// The coroutine runs on the singleton instance because this method is static.
		EL_Singleton<GameManager>.GetInstance().StartCoroutine(
			EL_Singleton<GameManager>.GetInstance().ShowStartWeapon());
	}

	private IEnumerator ShowStartWeapon(){
		// Only stages with a positive unlock ID show the reward icon, 4 seconds of scaled time
		// after the start.
		if (sCurrentStage.UnlockWeaponID > 0){
			yield return new WaitForSeconds(4f);
			
			// 古いのが残っていた時.
			if (mNewWeaponIcon != null){
				// An icon left from an earlier stage is destroyed first, so only one is shown.
				Destroy(mNewWeaponIcon.gameObject);
				mNewWeaponIcon = null;
			}
			// 新規武器の表示.
			SoundPool.Play("06_ChargeComp");
			
			mNewWeaponIcon = (Transform)Instantiate(
				Weapons.GetIconResourceTypeB<Transform>(sCurrentStage.UnlockWeaponID));
			mNewWeaponIcon.parent = EL_Singleton<GUIManager>.GetInstance().RewardWeapon.transform;
			mNewWeaponIcon.localPosition = new Vector3(0f, 0f, -0.1f);
			mNewWeaponIcon.localScale = Vector3.one * 1.5f;
			
			EL_Singleton<GUIManager>.GetInstance().RewardWeapon.SetActiveRecursively(true);
		}
	}
	#endregion
	
	// ステージを終了する.
	public static void EndStage(){
		if (sCurrentStage == null){
			return;
		}
		
		// 未使用のリソース解放.
		Resources.UnloadUnusedAssets();
		// Collect(0) collects generation 0 only.
		System.GC.Collect(0);
		
		// ステージの削除.
		Destroy(sCurrentStage.gameObject);
		sCurrentStage = null;
		
		EnemyPool.Clear();
		BulletPool.Clear();
		EffectPool.Clear();
		
		// プレイヤを待機状態にする
		Player.GetController().SetAttack(false);
		
		// true keeps the current slot, so later saves in the same session still target it.
		GameData.Save(true);
		
		// 武装解除
		EL_Singleton<GameManager>.GetInstance().ClearSubWeapons();
		
		// タイトル画面などで正常に動作するようにポーズ状態にする
		Pause(true);
		sIsResult = false;
	}

	// リザルトに入っているかどうか.
	public static bool IsResult(){
		return sIsResult;
	}


	// ポーズ状態の変更.
	public static void Pause(bool iIsPause){
		// ポーズ状態を変更する.
		sIsPause = iIsPause;
		
		// すべてのスクリプトに通知する.
		EL_Singleton<GameManager>.GetInstance().gameObject.BroadcastMessage("OnGamePause", iIsPause,SendMessageOptions.DontRequireReceiver);
		
		// フレームアニメーションは「経過時間」を参照値にしているため、
		// 見た目は動いている時でも経過時間をゼロにしてアニメーション内の経過
		// フレーム数は進まないようにするため、ポーズ時には
		// FrameAnimationに0を通知する.
		EL_FrameAnimation.SetTimeStep(sIsPause ? 0.0f : sTimeStep);
	}
	/// <summary>
	/// Only the pause side is handled here; Update polls for the resume through mAppPause.
	/// </summary>
	private void OnApplicationPause(bool paused){
		if (paused){
			// OnClick_AndroidWpButtonとほぼコンセプトは同じ
			Native.TrackPageView("/stage/" + GameData.GetStage());
			mAppPause = true;
		}
	}


	// 勝ち終了した.
	public static void ToWin(){
		// ここでだけ呼ぶことによってOnClosedとちがって何度も呼ばれない(多分)
		if(sIsLose) return;
		
		GUIManager.HidePauseMenu();
		
		// 残留ポイントの破棄.
		PointPool.Reset();
		
		// 音を止める.
		SoundPool.StopBGM();
		SoundPool.PlayBGM("Clear");
		
		// The code below runs only when the Win menu opens; otherwise sIsResult stays false and
		// LateUpdate calls ToWin again on later frames.
		if(GUIManager.OpenMenu("Win", EL_Singleton<GameManager>.GetInstance().gameObject, true, false, true))
		{
			// 新規武器を表示する.
			GameObject newWeapon = EL_Singleton<GUIManager>.GetInstance().NewWeapon.gameObject;
			newWeapon.SetActiveRecursively(false);

			// When no weapon comes back for the stage's unlock ID, no model is shown and the
			// new-weapon flag is not set.
			Weapon unlockedWeapon = Weapons.GetWeapon(sCurrentStage.UnlockWeaponID);
			if(unlockedWeapon != null)
			{
				// 武器を解放する.
				unlockedWeapon.IsUnlocked = true;
					
				// 3Dモデルを表示する
				sWeaponObject = (GameObject)Instantiate(unlockedWeapon.GetResource<GameObject>());
				
				// レイヤ変更
				SetLayerRecursively(sWeaponObject.transform, LayerMask.NameToLayer("UI"));
				
				newWeapon.gameObject.SetActiveRecursively(true);
					
				GameObject NewWeaponLocator 
					= newWeapon.gameObject.transform.FindChild("NewWeaponLocator").gameObject;

				sWeaponObject.transform.parent = NewWeaponLocator.transform;
				sWeaponObject.transform.localPosition = Vector3.zero;
				// Fixed local pose for the preview model under NewWeaponLocator.
				sWeaponObject.transform.localRotation = Quaternion.Euler(new Vector3(-5f,-40f,-10f));
				sWeaponObject.transform.localScale = new Vector3(1f,1f,1f);
			
				// 新武器フラグを立てる
				SetNewWeaponFlag(true);
			}
			
			GUIManager.SetMainGroup(false);
			
			GameCamera.SetResult(true);
			
			Player.GetController().StartWin();
			
			sIsResult = true;
		}
	}
	
	// オブジェクトのレイヤを再帰的に変更する
	public static void SetLayerRecursively(Transform obj, int aLayer)
	{
		obj.gameObject.layer = aLayer;
		
		// GetComponentsInChildren also returns the root's own Transform, so the root is set again
		// here; inactive children are not included by default.
		foreach(Transform child in obj.GetComponentsInChildren<Transform>()){
			child.gameObject.layer = aLayer;
		}
	}

	// 負け終了した.
	public static void ToPreLose(){
		// The first call starts the defeat effects and sets sIsLose. LateUpdate keeps calling
		// while HP is 0, and once the camera animation stops, the second branch opens the Lose
		// menu.
		if (!sIsLose){
			// 画面を戦場に戻す.
			ScreenFilter.StartBlackShutdown();
			
			// 戦場に戻す演出.
			EL_Singleton<GameCamera>.GetInstance().animation.Play("GameCamera_Win");
			
			// こちらは繰り返される.
			sIsLose = true;

			// ショップGUIを点滅させる.
			Menu_MainMenu.ShopBlinkLose = true;
		}
		else if (!EL_Singleton<GameCamera>.GetInstance().animation.isPlaying){
			// 残留ポイントの破棄.
			PointPool.Reset();
			
			ToLose();
		}
	}
	public static void ToLose(){
		// If the menu does not open, nothing changes, and ToPreLose tries again on the next frame.
		if (GUIManager.OpenMenu("Lose", EL_Singleton<GameManager>.GetInstance().gameObject, true, true, true)){
			SoundPool.Play("37_GameOver");
			Pause(true);
			sIsResult = true;
			
			// Stage 0 becomes 1 through AddStage, which clamps via SetStage.
			if(GameData.GetStage()==0){
				// チュートリアルゲームオーバー時には救済措置として1ステージ進む
				GameData.AddStage(1);
			}

		}
	}
	
	// 何らかのウィンドウを閉じた.
	private void OnClosed(Menu iMenu){
		// Only the two result menus end the stage; other menus closing do nothing here.
		if(iMenu.name == "Win" || iMenu.name == "Lose"){
			GameObject newWeapon = EL_Singleton<GUIManager>.GetInstance().NewWeapon.gameObject;
			
			
			if (sWeaponObject != null){
				Destroy(sWeaponObject);
			}
			
			PointPool.Reset();
			
			newWeapon.SetActiveRecursively(false);
			
			GUIManager.SetMainGroup(true);
			
			// EndStage saves with the slot kept and pauses the game.
			EndStage();
		}
	}

	// 持ってる武装を削除する.
	private void ClearSubWeapons(){
		for (int i = 0; i < SubWeapons.Length; i++){
			if (SubWeapons[i] != null){
				Destroy(SubWeapons[i]);
				SubWeapons[i] = null;
			}
		}
	}
	#endregion

	#region UNITY Animation

	protected override void Initialize(){
		sFPS = 0;
		sFrameCount = 0;
		sTimeStep = 0.0f;
		sCurrentStage = null;
		sIsResult = false;
		sIsPause = false;
		sIsBeginProcess = false;
		sUnloadOperation = null;
		sIsLose = false;
		mStageWinWaitSeconds = 0.0f;
		
		sFpsSamplingCount = FPS_SAMPLING_COUNT;
		// The sample buffer is sized here from sFpsSamplingCount, and Update reads that same
		// count.
		mFPSSamples = new int[sFpsSamplingCount];
		mFPSIndex = 0;

		mAverageFPS = 0;

		// メニュー画面で60FPS指定に変更
		UpdateFPS(60);

		// アダルトチェック
		if(Property.release == true && Property.BundleIndex == 2)
		{
			Native.agecheck();
		}
	}
	
	void Start () {
		Pause(false);
		
		// 最大フレームレートを設定する.
		Application.targetFrameRate = 60;
	}

	// 秒間Frame数を変更
	private static void UpdateFPS(int iNewFPS){
		sFPS = iNewFPS;
		// For example, 60 gives a step of about 0.0167 seconds; the frame animation receives it
		// only while not paused.
		sTimeStep = (float)(1.0 / sFPS);

		// 今のフレームだけ経過時間がscTimeStepになるように調整する.
		EL_FrameAnimation.SetTimeStep(sIsPause ? 0.0f : sTimeStep);
	}
 
	void Update () {
		// アプリ復帰処理.
		if (mAppPause){
			// While mAppPause is set, each frame asks the native side: a non-zero answer keeps
			// audio muted and keeps polling, and zero restores full volume and stops polling once
			// the listener is not paused.
			if (Native.getSoundResume() == 0){
				if (!AudioListener.pause){
					AudioListener.pause	= false;
					AudioListener.volume = 1.0f;
					mAppPause = false;
				}
			}
			else{
				AudioListener.pause	= true;
				AudioListener.volume = 0.0f;
				mAppPause = true;
			}
		}

		// ポーズ処理が入ったらFPSの更新をやめる。
		if (!IsPause()){
			// The instant FPS is truncated, e.g. a 0.016-second frame gives 62; samples are taken
			// only while not paused.
			int currentFPS = (int)(1 / Time.deltaTime);

			mFPSSamples[mFPSIndex] = currentFPS;
			++mFPSIndex;
			
			if (mFPSIndex >= sFpsSamplingCount){
				mAverageFPS = 0;
				for (int i = 0; i < sFpsSamplingCount; ++i){
					mAverageFPS += mFPSSamples[i];
				}
				// Integer mean of the last 120 samples, recomputed once per full buffer; it stays
				// 0 until the first 120 unpaused frames have passed.
				mAverageFPS = mAverageFPS / sFpsSamplingCount;
				mFPSIndex = 0;
			}
			
			// The only automatic change is from 30 back up to 60 when the average exceeds 60.
			if (sFPS == 30  &&  mAverageFPS > 60){
				UpdateFPS(60);
			}
			

			GameDebug.SetCurrentFPS(currentFPS);
			GameDebug.SetAverageFPS(mAverageFPS);
		}

		// ローディング後ステージ開始処理.
		if (sIsBeginProcess
		&&  !sIsPause
		&&  sUnloadOperation != null
		&& !EL_Singleton<GUIManager>.GetInstance().StartStageUI.gameObject.active
		&&  sUnloadOperation.isDone){
			// The stage starts only when all of these hold: start in progress, not paused, start
			// UI hidden, unload finished. Clearing the operation stops this block from running
			// again until BeginStage sets a new one.
			sUnloadOperation = null;
			if (sCurrentStage != null){
				EL_FrameAnimation animation
					= EL_Singleton<GameCamera>.GetInstance().GetComponent<EL_FrameAnimation>();
				animation.SetPause(false);
				
				Player.GetController().SetStart();
				sCurrentStage.SetStart(true);
				
				sIsBeginProcess = false;
			}
		}
		
		// デバッグ表示.
		if (Input.GetKeyDown(KeyCode.Escape)
		 && !GUIManager.GetMenu("MainMenu").IsOpen()){
			// Escape toggles debug mode except while the main menu is open.
			GameDebug.SetDebugMode(!GameDebug.IsDebugMode());
		}

		
		
	}
	public void SoundPause(string flag)	{
		// Any string other than "true" unmutes.
		if(flag == "true"){
			AudioListener.pause=true;
			AudioListener.volume=0.0f;
		}
		else{
			AudioListener.pause=false;
			AudioListener.volume =1.0f;
			
		}
	}

	void LateUpdate(){
		// ゲーム処理用フレームカウント.
		sFrameCount++;
		
		// ステージの時間経過にあわせてスクリーンを動かす.
		if (sCurrentStage != null){
			float totalSeconds = sCurrentStage.GetTotalSeconds();
			Vector3 stageStepPos = StageStepMax;
			// Progress is seconds over total; e.g. Min (0,0,0), Max (10,0,0) and 30 of 60 seconds
			// give (5,0,0). With a total of 0, StageStep sits at Max.
			if (totalSeconds > 0.0f){
				stageStepPos = StageStepMin
							+ (StageStepMax - StageStepMin)
							* (sCurrentStage.GetSeconds() / totalSeconds);
			}
			StageStep.localPosition = stageStepPos;
			
			if (!sIsResult){
				// Loss is checked before win, and neither is checked once sIsResult is set.
				if (Player.GetHP() == 0){
					// 負けた.
					ToPreLose();
				}
				else{
					// The wait grows by sTimeStep each frame, so at 60 FPS the 1.0-second wait
					// needs about 60 frames with the stage finished and both pools empty; a frame
					// that fails any of these resets it to 0.
					if (sCurrentStage.IsFinish()){
						if (EnemyPool.GetCount() == 0){
							if (EffectPool.GetCount() == 0){
								// 勝った.
								if (mStageWinWaitSeconds >= STAGE_WIN_WAIT_SECONDS){
									GUIManager.HidePauseMenu();

									ToWin();
								}
								mStageWinWaitSeconds += sTimeStep;
							}
							else {
								mStageWinWaitSeconds = 0;
							}
						}
						else {
							mStageWinWaitSeconds = 0;
						}
					}
					else {
						mStageWinWaitSeconds = 0;
					}
				}
			}
		}
	}
	#endregion


}
