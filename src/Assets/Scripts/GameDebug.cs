/*
 * Keeps the debug overlay's state in two static flags and shows the singleton's object only when
 * both debug mode and debug rendering are on, checking again whenever either flag changes. It also
 * copies FPS values and the current point total into on-screen text, and rewrites a label only
 * when its value changes.
 */
using UnityEngine;

public class GameDebug : EL_Singleton<GameDebug> {
	//
	//	⇒ Inspector Variable

	public SpriteText CurrentFPS;
	public SpriteText AverageFPS;
	public SpriteText Score;
	public Menu_Debug DebugMenu;



	//
	//	⇒ Inner Variable

	private static bool sIsDebugMode = false;
	private static bool sIsDebugRender;

	private int mCurrentFPS;
	private int mAverageFPS;
	private int mScore;


	//
	//	⇒ Public Function

	public static void SetDebugMode(bool iIs) {
		sIsDebugMode = iIs;
		CheckDebugRender();
	}

	public static bool IsDebugMode() {
		return sIsDebugMode;
	}

	public static void SetDebugRender(bool iIs) {
		sIsDebugRender = iIs;
		CheckDebugRender();
	}

	public static bool IsDebugRender() {
		return IsDebugMode() && sIsDebugRender;
	}

	/// <summary>
	/// Returns false without opening anything unless debug mode is on and both the singleton
	/// instance and its menu exist.
	/// </summary>
	public static bool BootDebugMenu(GameObject iResumeObject) {
		if (!IsDebugMode()) {
			return false;
		}

		GameDebug pInstance = GameDebug.GetInstance();
		if (pInstance == null) {
			return false;
		}

		if (pInstance.DebugMenu == null) {
			return false;
		}

		pInstance.DebugMenu.Open(iResumeObject, true);

		return true;
	}

	public static void SetCurrentFPS(int iFPS) {
		GameDebug pInstance = GameDebug.GetInstance();
		if (pInstance == null) {
			return;
		}

		// An unchanged value returns early so the label text is not rebuilt on every call.
		if (iFPS == pInstance.mCurrentFPS) {
			return;
		}

		pInstance.mCurrentFPS = iFPS;
		pInstance.CurrentFPS.Text = pInstance.mCurrentFPS.ToString();
	}
	
	public static void SetAverageFPS(int iFPS) {
		GameDebug pInstance = GameDebug.GetInstance();
		if (pInstance == null) {
			return;
		}

		if (iFPS == pInstance.mAverageFPS) {
			return;
		}

		pInstance.mAverageFPS = iFPS;
		pInstance.AverageFPS.Text = pInstance.mAverageFPS.ToString();
	}





	//private static function, protected function

	private static void CheckDebugRender() {
		GameDebug pInstance = EL_Singleton<GameDebug>.GetInstance();
		if (pInstance == null) {
			return;
		}
		GameObject pGameObject = pInstance.gameObject;
		
		// The object's active state is set only when it differs from the wanted state, so repeated
		// setter calls do not walk the hierarchy again.
		if (pGameObject.active != GameDebug.IsDebugRender()) {
			pGameObject.gameObject.SetActiveRecursively(GameDebug.IsDebugRender());
		}
	}

	override protected void Initialize() {
		sIsDebugMode = false;
		sIsDebugRender = false;

		// Both flags end up true, so the overlay is shown once Start runs CheckDebugRender.
		sIsDebugMode = true;
		sIsDebugRender = true;

		mCurrentFPS = 0;
		mAverageFPS = 0;
		mScore = 0;
	}


	//
	//	⇒ MonoBehaviour Variable

	void Start() {
		GameDebug.CheckDebugRender();

		DebugMenu.gameObject.SetActiveRecursively(false);
	}

	void Update() {
		if (GameData.GetPoint() != mScore) {
			mScore = GameData.GetPoint();
			Score.Text = mScore.ToString();
		}
	}
}
