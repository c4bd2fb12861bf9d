/*
 * Save-slot menu. Each entry of SaveData is one slot, filled by UpdateSaveData, which tags every
 * button in it with the slot index that the press handler reads back. Choosing a filled slot loads
 * it and opens MainMenu. NewGame creates, loads and saves a slot, then starts the Opening event.
 * Delete records the slot and opens the DeleteSaveData child so UpdateSaveDataFromDialog can
 * refresh that slot afterwards. Back or Escape returns to the Opening menu.
 */
using UnityEngine;

/// <summary>
/// メニューを表現するクラス
/// </summary>
public class Menu_SelectData : Menu
{
	public GameObject[] SaveData;
	
	/// <summary>
	/// この値はデータ削除が行われた時に使われます
	/// </summary>
	public int SelectedDataIndex=-1;
	
	public override void Open( GameObject iResumeObject, bool iIsAnimation )
	{
		base.Open( iResumeObject, iIsAnimation );
		
		for ( int i = 0; i < SaveData.Length; i++ )
		{
			UpdateSaveData( SaveData[i], i );
		}
		
		if ( Property.skipOP )
		{
			// Clearing skipOP here, after Menu_Opening also acted on it, makes the auto-skip
			// happen only once; the slot comes from Property.autoSelectSaveSlot.
			Invoke( "closeAndNext", 0.5f );
			Property.skipOP = false;
		}
	}
	
	void closeAndNext()
	{
		int slot = Property.autoSelectSaveSlot;
		
		if ( GameData.Load( slot ) )
		{
			GUIManager.CloseMenu( this.name, null );
			GUIManager.OpenMenu( "MainMenu", null );
		}
	}
	
	protected override void Update()
	{
		base.Update();
		
		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			GUIManager.CloseMenu( this.name, null, true, false );
			GUIManager.OpenMenu( "Opening", null, true, true );
		}
	}
	
	/// <summary>
	/// ボタンが押された際に呼ばれるイベント
	/// </summary>
	/// <param name="iButton">
	/// 具体的に何が押されたのかを知る為のボタンオブジェクトです
	/// </param>
	/// <returns>
	/// 同様のイベントの呼び出しを省略する場合にはtrueを返してください
	/// </returns>
	protected override bool OnMenuButtonPressed( EZGUI_Button iButton )
	{
		if ( base.OnMenuButtonPressed(iButton) == true )
		{
			return true;
		}

		bool lIsPressed = false;
		
		switch ( iButton.name )
		{
			case "Back":
			{
				GUIManager.CloseMenu( this.name, null, true, false );
				GUIManager.OpenMenu( "Opening", null, true, true );
				lIsPressed = true;
				break;
			}
			case "NewGame":
			{
				lIsPressed = true;
				int lSlot = iButton.GetParameter<int>();
				GameData.New( lSlot );
				UpdateSaveData( SaveData[lSlot], lSlot );
				if ( GameData.Load( lSlot ) )
				{
					GUIManager.CloseMenu( this.name, null );
					GameData.Save( true );
					// Between the two saves, sub weapon entry 0 is marked purchased and assigned
					// to the player, so the second save includes that change.
					EL_Singleton<SubWeapons>.GetInstance().SubWeaponList[0].IsPurchased = true;
					Player.SetSubWeaponTypeID( 0, 1 );
					GameData.Save( true );
					Instantiate(Resources.Load( "Event/Opening" ));
					lIsPressed = true;
				}
				break;
			}
			case "Delete":
			{
				int lSlot = iButton.GetParameter<int>();
				SelectedDataIndex = lSlot;
				BootChild( GUIManager.GetMenu( "DeleteSaveData" ), true );
				lIsPressed = true;
				break;
			}
			default:
			{
				// Any other name reaches here, including the weapon icon clones added in
				// UpdateSaveData, since they also carry the slot parameter. A failed load still
				// counts as handled.
				int lSlot = iButton.GetParameter<int>();
				if ( GameData.Load( lSlot ) )
				{
					GUIManager.CloseMenu( this.name, null );
					GUIManager.OpenMenu( "MainMenu", null );
				}
				lIsPressed = true;
				break;
			}
		}
		
		return lIsPressed;
	}

	/// <summary>
	/// 親メニューからの参照された時のみ有効になる
	/// </summary>
	public void UpdateSaveDataFromDialog()
	{
		if ( SelectedDataIndex==-1 )
		{
			return;
		}
		UpdateSaveData( SaveData[SelectedDataIndex], SelectedDataIndex );
	}
	
	private void UpdateSaveData( GameObject iSaveData, int iSlot )
	{
		// GetComponentsInChildren skips inactive objects by default, so the whole slot is
		// activated first to make every button and child visible to the loops below.
		iSaveData.SetActiveRecursively( true );
		foreach ( EZGUI_Button lButton in iSaveData.GetComponentsInChildren<EZGUI_Button>() )
		{
			lButton.SetParameter<int>( iSlot );
		}
		bool lIsEnabled = GameData.IsEnabled( iSlot );
		// This list includes iSaveData itself. NewGame is shown only for an empty slot, SaveDataUI
		// and Data_ children are left active, and every other child follows whether the slot holds
		// data.
		foreach ( Transform lChild in iSaveData.GetComponentsInChildren<Transform>() )
		{
			if ( lChild.name == "NewGame" )
			{
				lChild.gameObject.SetActiveRecursively( !lIsEnabled );
				continue;
			}
			if ( lChild.name == "SaveDataUI" || lChild.name.StartsWith("Data_") )
			{
				continue;
			}
			lChild.gameObject.SetActiveRecursively( lIsEnabled );
			
			if ( lChild.name == "Label" )
			{
				if ( lIsEnabled )
				{
					lChild.GetComponent<SpriteText>().Text = GameString.GetString( lChild.parent.name );
				}
				continue;
			}
			
			if ( lChild.name == "Multiply" )
			{
				if ( lIsEnabled )
				{
					lChild.GetComponent<SpriteText>().Text = GameString.GetString( "Multiply" );
				}
				continue;
			}
			
			if ( lChild.name == "Value" )
			{
				if ( lChild.parent.name == "Stage" )
				{
					if ( lIsEnabled )
					{
						lChild.GetComponent<SpriteText>().Text = GameData.GetStage( iSlot ).ToString();
					}
					continue;
				}
				
				if ( lChild.parent.name == "Point" )
				{
					if ( lIsEnabled )
					{
						// Above one million the text shrinks to size 18, e.g. for 1200000; exactly
						// 1000000 still uses 24.
						if ( GameData.GetPoint( iSlot ) > 1000000 )
						{
							lChild.GetComponent<SpriteText>().SetCharacterSize( 18 );
						}
						else
						{
							lChild.GetComponent<SpriteText>().SetCharacterSize( 24 );
						}
						lChild.GetComponent<SpriteText>().Text = GameData.GetPoint( iSlot ).ToString();
					}
					continue;
				}
				
				if ( lChild.parent.name == "Retry" )
				{
					if ( lIsEnabled )
					{
						lChild.GetComponent<SpriteText>().Text = GameData.GetRetry( iSlot ).ToString();
					}
					continue;
				}
				
				continue;
			}
			
			if ( lChild.name == "Weapon" )
			{
				foreach ( Transform lWeaponObject in lChild )
				{
					// Old icons are removed so repeated refreshes do not stack them. Destroy is
					// deferred to the end of the frame, so looping over the children is
					// unaffected.
					Destroy( lWeaponObject.gameObject );
				}
				
				if ( lIsEnabled )
				{
					Transform lWeaponIconResource = Weapons.GetWeapon( GameData.GetWeaponID( iSlot ) ).GetIconResource<Transform>();
					Transform lWeaponIcon = (Transform)Instantiate( lWeaponIconResource );
					lWeaponIcon.parent = lChild;
					lWeaponIcon.localPosition = Vector3.zero;
					lWeaponIcon.localRotation = Quaternion.identity;
					// Reparenting keeps world scale, so the prefab's local scale is restored after
					// setting the parent.
					lWeaponIcon.localScale = lWeaponIconResource.localScale;
					
					EZGUI_Button lButton = lWeaponIcon.gameObject.AddComponent<EZGUI_Button>();
					lButton.SetParameter<int>( iSlot );
					lButton.useClickSound = true;
					lButton.ClickSoundName = "32_MenuButton";
				}
				
				continue;
			}
		}
	}
}
