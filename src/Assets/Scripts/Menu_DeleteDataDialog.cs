/*
 * Two-step confirmation dialog for deleting one save slot, opened from a Menu_SelectData menu.
 * Open takes the slot index from that opener and shows the first prompt. The first "DEL_Yes" press
 * only switches to the second prompt; a second press deletes the slot, asks the opener to refresh
 * and closes the dialog. "DEL_No" just closes it.
 */
using UnityEngine;

public class Menu_DeleteDataDialog : Menu
{
    public SpriteText Title;
    public SpriteText ConfirmText;
    /// <summary>
    /// Static slot index copied from the opener on Open; Close puts it back to -1.
    /// </summary>
    public static int SelectedDataIndex = -1;
    
    private Menu_SelectData mMenuSelect;
    private bool confirm;

    public override void Open(GameObject iResumeObject, bool iIsAnimation)
    {
	
        base.Open(iResumeObject, iIsAnimation);
		
        // The opening object must carry a Menu_SelectData component, because its index is read on
        // the next line.
        mMenuSelect = iResumeObject.GetComponent<Menu_SelectData>();
        SelectedDataIndex = mMenuSelect.SelectedDataIndex;
        Title.Text = GameString.GetString("MenuDeleteDataDialog_Title");
		
        confirm = false;
        UpdateConfirmText();
    }

    public override void Close(bool iIsAnimation)
    {
        // Every close path, including the inherited "Close" button and the back key, runs through
        // here, so the index never outlives the dialog.
        SelectedDataIndex = -1;
        base.Close(iIsAnimation);
    
    }

    protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
    {
        // 親にもOnMenuButtonPressedという同名の関数がある。
        if (base.OnMenuButtonPressed(iButton))
        {
            return true;
        }

        bool Result = false;

        switch (iButton.name)
        {
            case "DEL_Yes":
                // The confirm flag is reset on each Open, so every opening needs two "Yes" presses
                // before anything is deleted.
                if (!confirm)
                {
                    confirm = true;
                    UpdateConfirmText();
                }
                else
                {
                    GameData.Delete(SelectedDataIndex);
                    // Refresh the opener's slot list right after deleting, before this dialog
                    // closes.
                    mMenuSelect.UpdateSaveDataFromDialog();
                    Close(true);

                }
                break;
            case "DEL_No":
                Close(true);
                break;
        }
        return Result;

    }

	/// <summary>
	/// セーブデータを選択して削除するかどうかの表示
	/// </summary>
    private void UpdateConfirmText()
    {
        if (!confirm)
        {
            // The stored index is zero-based and the format argument adds one, so index 0 is
            // passed as 1.
            ConfirmText.Text = string.Format(GameString.GetString("MenuDeleteDataDialog_Confirm1"), SelectedDataIndex+1);
        }
        else
        {
            ConfirmText.Text = GameString.GetString("MenuDeleteDataDialog_Confirm2");
        }
    }
}
