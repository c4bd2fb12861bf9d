/*
 * Game-over menu. On open it fills localized labels, shows the points earned in this stage, stops
 * the BGM, plays the game-over sound and hides the pause menu. A stage-based game-over message
 * appears only below stage 100. "Retry" counts a retry, closes this menu and restarts the stage
 * with EndStage then BeginStage. "Back" counts a retry, ends the stage and switches to the main
 * menu.
 */
using UnityEngine;

public class Menu_Lose : Menu
{
    public SpriteText GetStone;
    public SpriteText Point;
    public SpriteText Retry;
    public SpriteText GoToStatus;
    public GameObject GameOverMessage;
    public SpriteText GameOverMessageText;

    public override void Open(GameObject iResumeObject, bool iIsAnimation)
    {
        base.Open(iResumeObject, iIsAnimation);
        AssignLocalizedStrings();
        UpdateStatus();


        // Hide the message first, so it stays hidden from stage 100 upward.
        GameOverMessage.SetActiveRecursively(false);

		// 敗北表示 GameOverのサウンド演出
        SoundPool.StopBGM();
        
        // Only stages below 100 get a message, chosen by stage number.
        if (GameData.GetStage() < 100)
        {
            GameOverMessage.SetActiveRecursively(true);
            GameOverMessageText.Text = GameOverMessages.GetGameOverMessage(GameData.GetStage());
        }
        
        SoundPool.Play("37_GameOver");
        
        GUIManager.HidePauseMenu();
    }

	/// <summary>
	/// Assigns the localized strings.
	/// </summary>
    private void AssignLocalizedStrings()
    {
        Retry.Text = GameString.GetString("Retry");
        GoToStatus.Text = GameString.GetString("GameOver_StatusMessage");
        GetStone.Text = GameString.GetString("GetStone");
        // Language indices 2 and 3 get wider line spacing for the game-over message.
        if(Property.LanguageIndex == 2 || Property.LanguageIndex == 3)
        {
            GameOverMessageText.SetLineSpacing(1.35f);
        }
        
    }
    
	/// <summary>
	/// Update this instance.
	/// </summary>
    private void Update()
    {
        // Keeps the inherited per-frame work, including the back-key close.
        base.Update();
		// 毎フレーム呼ぶことで、ポーズメニューが画面上に表示されることはなくなる。
        GUIManager.HidePauseMenu();
        
    }


    protected override bool OnMenuButtonPressed(EZGUI_Button iButton)
    {
        if (base.OnMenuButtonPressed(iButton))
        {
            return true;
        }
		
        bool Result = false;

        switch (iButton.name)
        {
            case "Retry":
				GameData.AddRetry(1);
                // The stage is ended before it begins again, so it restarts rather than running
                // twice.
                base.Close(null, true);
                GameManager.EndStage();
                GameManager.BeginStage();
                Result = true;
                break;

            case "Back":
				GameData.AddRetry(1);
                GameManager.EndStage();

                // Close this menu before opening the main menu, so the two are not both active.
                GUIManager.CloseMenu("Lose", null, true, false);
                GUIManager.OpenMenu("MainMenu", null, true, true);
                Result = true;
                break;
        }
        return Result;
    }
    
    private void UpdateStatus()
    {
        // Points earned in this stage only: with 1500 points now and 1200 at stage start, 300 is
        // shown.
        Point.Text =  (GameData.GetPoint() - GameManager.GetStartStagePoint()).ToString();
    }


    protected override void Start()
    {
        base.Start();

    }
}
