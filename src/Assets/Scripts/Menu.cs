using UnityEngine;

/// <summary>
/// EL_Windowを継承したメニュー
/// </summary>

[RequireComponent(typeof(EZGUI_Controller))]
public class Menu : EL_Window
{
	// 開いた時にゲームオブジェクトを表示し、閉じた時に非表示にする
    public bool DisableOnClose = false;
	// 自分の子のメニューが表示されている時にはfalse
	// 自分の子が閉じると true
    private bool mIsEnabled;
	// 自分の子メニュー
    private Menu mChild = null;
	// 戻るキーでウィンドウを閉じる
    public bool CloseOnPressBack = true;

	
	/// <summary>
	/// Open the specified window.
	/// </summary>
	/// <param name='iResumeObject'>
	/// ウィンドウを開いた側のオブジェクト.（遷移元ウィンドウ）
	/// </param>
	/// <param name='iIsAnimation'>
	/// If set to <c>true</c> i is animation.
	/// </param>
    public override void Open(GameObject iResumeObject, bool iIsAnimation)
    {
        // The object is reactivated before base.Open, because FinishClose may have hidden it.
        if (DisableOnClose)
        {
            gameObject.SetActiveRecursively(true);
        }
		base.Open(iResumeObject, iIsAnimation);
    }
    
    // ウィンドウを閉じる処理
	// 自分の子のウィンドウを閉じる。
    public override void Close(bool iIsAnimation)
    {
		// 自身の子ウィンドウが存在する場合に閉じる処理
        if (mChild != null)
        {
			// 子ウィンドウを閉じる
            mChild.Close(iIsAnimation);

			// 子ウィンドウを削除
            mChild = null;

			// 親ウィンドウを タッチイベントが発生する状態
			// に変更
            SetEnabled(true);
        }

		// 自分を閉じる。
        base.Close(iIsAnimation);
    }

	// 毎フレームの更新処理
    protected override void Update ()
    {
		// 戻るキーが押されたら、子ウィンドウが開いていなければウィンドウを閉じる
        if (Input.GetKeyDown(KeyCode.Escape) && CloseOnPressBack && mChild == null)
        {
			// The back key closes this window only when no child is open, so the innermost window
			// closes first.
			Close(true);
        }

		// 親のUpdate呼び出し
        base.Update();
    }

    // trueの時にこの機能を使用する
    public override bool IsControl()
    {
		// mIsEnabled と親の IsControl の両方がtrueの時にウィンドウをタッチできる。
        return mIsEnabled && base.IsControl();
    }

	// trueの時にこの機能を使用する
    public void SetEnabled(bool iIsEnabled)
    {
        mIsEnabled = iIsEnabled;
    }

	// タッチ操作の状態を返却する
    public bool IsEnabled()
    {
        return mIsEnabled;
    }

    /// <summary>
    /// Only one child is tracked at a time; a child that is already open is closed before the new
    /// one opens.
    /// </summary>
    public void BootChild(Menu iMenu, bool iIsAnimation)
    {
		// 自分の子メニューが存在する場合は
		// 子メニューを閉じる
        if (mChild != null)
        {
            mChild.Close(null, iIsAnimation);
        }
		// 自分の子メニューを代入
        mChild = iMenu;
        
        // 子ウィンドウを開く。
        mChild.Open(gameObject, iIsAnimation);
    }

	// ウィンドウが閉じた消された時にオーバーライドで
	// 呼ばれる関数
    protected override void FinishClose()
    {
        if (DisableOnClose)
        {
			// 自身を非表示状態にする
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Returns true when the press was handled, so overriding menus can stop there.
    /// </summary>
    protected virtual bool OnMenuButtonPressed(EZGUI_Button iButton)
    {
        bool Result = false;

        switch (iButton.name)
        {
            case "Close":
                Close(true);
                Result = true;
                break;
        }
        return Result;
    }

	// 子ウィンドウが開いた時に呼ばれる
    protected virtual void OnOpen(Menu iMenu)
    {
    }
	
	// 子ウィンドウが開いた時に呼ばれた後に呼ばれる
    protected virtual void OnOpened(Menu iMenu)
    {
    }
	
	// 子ウィンドウが閉じた時に呼ばれる
    protected virtual void OnClose(Menu iMenu)
    {
    }

	// 子ウィンドウが閉じた時に呼ばれた後に呼ばれる
    protected virtual void OnClosed(Menu iMenu)
    {
        // The child is cleared only when the closing menu is the current child. A late close from
        // a replaced child leaves the new child tracked.
        if (mChild == iMenu)
        {
            mChild = null;
            SetEnabled(true);
        }
    }

    /// <summary>
    /// The string must be strictly longer than the prefix. For example, ("Item_12", "Item_") gives
    /// "12", while ("Item_", "Item_") or a non-matching string gives null.
    /// </summary>
    protected static string GetValueFromPrefix(string iString, string iPrefix)
    {
        if (iString.Length > iPrefix.Length && iString.Substring(0, iPrefix.Length) == iPrefix)
        {
            return iString.Substring(iPrefix.Length);
        }
        return null;
    }

	// ウィンドウが作成された時に呼ばれる
    protected override void Awake()
    {
		// 親クラスのAwakeを呼ぶ
        base.Awake();

		// 自分は初期化時にマウスイベント発生状態に変更する
        mIsEnabled = true;

		// 子メニューを非選択状態に変更する。
        mChild = null;
    }

	/// <summary>
	/// Raises the button pressed event.
	/// </summary>
	/// <param name='iButton'>
	/// 押されたボタン
	/// </param> 
    private void OnButtonPressed(EZGUI_Button iButton)
    {
        // Presses are ignored while a child menu is open or the base window does not allow
        // control.
        if (!IsControl())
        {
            return;
        }
        OnMenuButtonPressed(iButton);
    }
}
