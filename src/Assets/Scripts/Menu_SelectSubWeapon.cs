/*
 * Runs the sub-weapon equip screen: a list of sub-weapon types and a row of equip slots, where a
 * purchased item is dragged from the list or from a slot and dropped on a slot. Every button
 * carries an int parameter: list entries carry the type ID, and slots carry 10000 plus the slot
 * index. OnMenuButtonPressed starts a drag by spawning a copy of the icon under IconLocator.
 * Update moves that copy by raycast each frame and, on release, writes the new layout through
 * Player.SetSubWeaponTypeID. UpdateSlotAll then rebuilds the slots and hides the list icon of
 * every equipped type.
 */
using UnityEngine;

public class Menu_SelectSubWeapon : Menu {
	public Transform IconLocator;

	public SpriteText Title;
	public SpriteText Comment;
	public SpriteText Description;

	public GameObject[] Slots;
	public GameObject[] SubWeapons;

	public GameObject SubweaponSelection;

	/// <summary>
	/// Written on each unlocked press but never read in this class.
	/// </summary>
	private int lastTouchSubWeaponId = 0;
	public GameObject lastTouchIcon = null;

	/// <summary>
	/// Encoded parameter of the pressed item: a type ID below 10000, or 10000 + slot index for a
	/// slot.
	/// </summary>
	private int mDragID;
	/// <summary>
	/// Dragged icon copy; non-null means a drag is in progress, and Update does nothing while it is
	/// null.
	/// </summary>
	private Transform mDragIcon;

	// Initialize 
	public override void Open(GameObject iResumeObject, bool iIsAnimation) {
		base.Open(iResumeObject, iIsAnimation);

		mDragID = 0;
		mDragIcon = null;

		// Drag state is reset first, and slots are rebuilt after the list so that the list icons
		// of equipped types end up hidden.
		UpdateDescription(0);
		AssignLocalizedStrings();
		UpdateSubWeaponAll();
		UpdateSlotAll();
	}

	public override void Close(bool isAnimation) {
		// The selection highlight is hidden and the tutorial advanced before the base close runs.
		SubweaponSelection.active = false;
		TutorialMenu.Next();
		base.Close(isAnimation);
	}

	private void AssignLocalizedStrings() {
		Title.Text = GameString.GetString("MenuUpgradeSubWeapon_Title");
		Comment.Text = GameString.GetString("SubWeaponSelect_Comment");
	}

	/// <summary>
	/// 지정된 아이템에 Lock 표시가 있는지 확인한다.
	/// </summary>
	/// <param name="go">Item.</param>
	private bool ItemIsLocked(GameObject go)
	{
		// Looks two levels up, at the container of the icon's parent.
		Transform lockTransform = go.transform.parent.parent.FindChild("Lock");

		if ( lockTransform != null )
		{
			return false;
		}
		// Items inside a slot container are treated like list items with a Lock child: both return
		// false.
		if( "SlotUI" == go.transform.parent.parent.gameObject.name )
		{
			return false;
		}
		// True only when the container has no Lock child and is not named SlotUI; such a press
		// shows the description but never starts a drag.
		return true;
	}

	protected override bool OnMenuButtonPressed(EZGUI_Button iButton) {
		if (base.OnMenuButtonPressed(iButton)) return true;

		bool isDrag = false;
		if (ItemIsLocked(iButton.gameObject)) {
			mDragID = iButton.GetParameter<int>();
			// Only list entries show a description here; a slot parameter such as 10002 is
			// skipped.
			if( mDragID < 10000 ) 
			{
				UpdateDescription(mDragID % 10000);
			}
			return false;
		}

		lastTouchSubWeaponId = iButton.GetParameter<int>();
		// Any int-parameter press returns true, even when no icon is spawned because the item is
		// not purchased.
		if (iButton.IsParameterType<int>()) {

			// drag 관련 하지 않음
			if (mDragIcon == null) {
				mDragID = iButton.GetParameter<int>();
				SubWeapon sw = null;
				if (mDragID < 10000 ) {
					sw = global::SubWeapons.GetSubWeaponFromTypeID(mDragID);
					UpdateDescription(mDragID % 10000);
				} else {
					// For a slot, the type is read from the player's current loadout; for example
					// 10002 reads slot 2.
					sw = global::SubWeapons.GetSubWeaponFromTypeID(Player.GetSubWeaponTypeID(mDragID % 10000));
				}

				if (sw != null && sw.IsPurchased) {
					Transform resource = sw.GetIconResourceTypeB<Transform>();
					mDragIcon = (Transform)Instantiate(resource);
					mDragIcon.parent = IconLocator;
					mDragIcon.localPosition = Vector3.zero;
					mDragIcon.localRotation = Quaternion.identity;
					// Uses the same 1.2 scale as the list and slot icons, so the dragged copy
					// matches them.
					mDragIcon.localScale = resource.localScale * 1.2f;
				}
			}

			isDrag = true;
		}

		return isDrag;
	}

	protected override void Update() 
	{
		base.Update();
		if (mDragIcon != null) {
			// Stays false when no touch is read, so the icon is destroyed below without changing
			// any slot.
			bool isDrag = false;  // 드래깅을 유지할지 아닐지 판단하는 flag
			bool isTouchEnded = false;  // 터치가 끝나서 슬롯 교체할지 플랙그
			int  changedSlotID = -1; // 변경된 슬롯 저장

			EL_InputManager.Touch touch = default(EL_InputManager.Touch);

			if (EL_InputManager.GetTouch(ref touch)) {
				isDrag = true;
				if (touch.phase == TouchPhase.Ended) {
					isTouchEnded = true;
					isDrag = false;
				}

				Vector3 position = IconLocator.position;
				position.x = touch.position.x - Screen.width * .5f;
				position.y = touch.position.y - Screen.height * .5f;

				Collider collider = IconLocator.GetComponentInChildren<Collider>();
				if (collider != null) {
					// Disables the dragged icon's collider so the raycast hits the button
					// underneath, not the icon being carried.
					collider.enabled = false;
				}

				Camera camera = UIManager.instance.rayCamera;
				Ray ray = camera.ScreenPointToRay(touch.position);
				RaycastHit raycastHit;

				int layer = Game.LayerMask(Game.Layer.UI);

				// The ray only tests the UI layer; on a miss the icon stays where it was.
				if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity, layer)) {

					IconLocator.position = raycastHit.point;
					EZGUI_Button button = raycastHit.collider.GetComponent<EZGUI_Button>();

					if (button != null && button.IsParameterType<int>()) {
						int param = button.GetParameter<int>();


						// Only slot buttons count as drop targets; hovering a list entry leaves
						// changedSlotID at -1.
						if (param >= 10000) {
							changedSlotID = (param % 10000);
							// value changed!
						}
					}
				}
			}

			if ( isTouchEnded == true ) {
				//드래그 하여 서브웨폰 교체가 있는 경우
				if ( changedSlotID == -1 ) {
					// Slot 영역 밖으로 이동시, 슬롯에서 아이콘 삭제
					int iconOrgIndex = int.Parse( IconLocator.GetComponentInChildren<UIButton>().gameObject.name.Replace("SubWeaponIcon_", string.Empty).Substring(0,1) );
					SubWeapons[iconOrgIndex-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( true );
					if( mDragID >= 10000 ) {
						// Slot icon move outside of slot -> clear slot Sub weapon
						Player.SetSubWeaponTypeID( mDragID % 10000, 0 );
						// The index here is the slot number, whereas the else branch uses the
						// 1-based type ID minus one.
						SubWeapons[mDragID % 10000].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( true );
					} else {
						SubWeapons[(mDragID % 10000)-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( true );
					}
					mDragID = 0; // clear drag element
				} else {
					// 변경된 슬릇 아이템에 대한 처리
					int exchangeSubWeapon = Player.GetSubWeaponTypeID(changedSlotID);
					// 0 means the target slot was empty, so there is no list icon to show again.
					if( exchangeSubWeapon > 0 ) { 
						// 원상복귀
						SubWeapons[exchangeSubWeapon-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( true );
					}
					
					// 슬릇에서 슬릇으로
					if( mDragID >= 10000 ) {
						// Slot-to-slot: the source slot's type becomes the dragged type, and the
						// target's old type moves into the source slot, a swap.
						SubWeapons[Player.GetSubWeaponTypeID(mDragID % 10000)-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( false );
						int tempOrgIndex = (mDragID % 10000);
						mDragID = Player.GetSubWeaponTypeID(tempOrgIndex);
						
						Player.SetSubWeaponTypeID(changedSlotID, 0 );
						Player.SetSubWeaponTypeID(tempOrgIndex, exchangeSubWeapon);
					}
					// 슬릇에서 서브웨폰으로
					else {
						SubWeapons[(mDragID % 10000)-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( false );
					}

					// Clears every other slot holding the dragged type, so one type sits in at
					// most one slot before it is written to the target.
					for( int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i++) {
						int curSubWeaponID = Player.GetSubWeaponTypeID(i);
						if( curSubWeaponID == mDragID ) {
							Player.SetSubWeaponTypeID(i, 0 );
						}
					}
					Player.SetSubWeaponTypeID(changedSlotID, mDragID);
				}

				// changed slot display override
				UpdateSlotAll();
			}

			// Release or lost touch ends the drag; Destroy takes effect at the end of the frame.
			if (!isDrag) {
				Destroy(mDragIcon.gameObject);
				mDragIcon = null;
			}
		}
	}

	private void UpdateDescription(int iTypeID) {
		// 0 is the cleared state and gives an empty description.
		if (iTypeID == 0) {
			Description.Text = string.Empty;
		}
		else {
			// The ID is zero-padded to three digits: 7 gives SubWeaponType_007_Description.
			Description.Text = GameString.GetString(string.Format("SubWeaponType_{0:000}_Description", iTypeID));
		}
	}

	void UpdateSubWeaponAll() {
		SubWeaponType[] types = global::SubWeapons.GetSubWeaponTypes();
		// Pairs list objects with types by index, so the types array must be at least as long as
		// SubWeapons.
		for (int i = 0; i < SubWeapons.Length; i++) {
			UpdateSubWeapon(SubWeapons[i], types[i].ID);
		}
	}

	void UpdateSubWeapon(GameObject iSubWeaponObject, int iTypeID) {
		SubWeapon subWeapon = global::SubWeapons.GetSubWeaponFromTypeID(iTypeID);
		if (subWeapon == null) {
			// When no sub-weapon is found for the type ID, the type's first sub-weapon supplies
			// the icon and lock state.
			SubWeaponType type = global::SubWeapons.GetSubWeaponType(iTypeID);
			subWeapon = global::SubWeapons.GetSubWeapon(type.SubWeaponIDs[0]);
		}

		// Parameter 추가
		foreach (EZGUI_Button button in iSubWeaponObject.GetComponentsInChildren<EZGUI_Button>()) {
			button.SetParameter<int>(iTypeID);
			button.GetComponent<UIButton>().whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
		}

		foreach (Transform childTransform in iSubWeaponObject.GetComponentsInChildren<Transform>()) {
			if (childTransform.name == "Lock") {
				// The Lock marker shows only for a sub-weapon that is not purchased.
				childTransform.gameObject.SetActiveRecursively(subWeapon != null && !subWeapon.IsPurchased);
			}
			else if (childTransform.name == "Icon") {
				foreach (Transform ct in childTransform) {
					// Old icons are removed before one is built, so repeated refreshes don't stack
					// copies.
					Destroy(ct.gameObject);
				}

				if (subWeapon != null) {
					Transform resource = subWeapon.GetIconResourceTypeB<Transform>();
					Transform t = (Transform)Instantiate(resource);
					t.parent = childTransform;
					t.localPosition = Vector3.zero;
					t.localRotation = Quaternion.identity;
					t.localScale = resource.localScale * 1.2f;
					
					t.gameObject.GetComponent<UIButton>().whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
					// The icon gets its own parameter button, so tapping the icon itself reports
					// the type ID.
					t.gameObject.AddComponent<EZGUI_Button>().SetParameter(iTypeID);
				}
			}
		}
	}

	void UpdateSlotAll() {
		for (int i = 0; i < Game.SUB_WEAPON_SLOT_MAX; i++) {
			// Assumes Slots holds at least SUB_WEAPON_SLOT_MAX entries.
			UpdateSlot(Slots[i], i);

			int subWeaponId = Player.GetSubWeaponTypeID(i);
			// 변경된 슬릇 아이템에 대한 처리
			if( subWeaponId > 0 ) { 
				// 원상복귀
				SubWeapons[subWeaponId-1].transform.FindChild("SubWeaponUI").FindChild("Icon").gameObject.SetActiveRecursively( false );
			}
		}
	}

	void UpdateSlot(GameObject iSlotObject, int iIndex) {
		SubWeapon subWeapon = global::SubWeapons.GetSubWeaponFromTypeID(Player.GetSubWeaponTypeID(iIndex));
		// Slot parameters start at 10000 so they never overlap type IDs: slot 0 is 10000.
		int param = 10000 + iIndex;

		// Parameter 추가
		foreach (EZGUI_Button button in iSlotObject.GetComponentsInChildren<EZGUI_Button>()) {
			button.SetParameter<int>(param);
			button.GetComponent<UIButton>().whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
		}
		
		foreach (Transform childTransform in iSlotObject.GetComponentsInChildren<Transform>()) {
			if (childTransform.name == "Icon") {
				foreach (Transform ct in childTransform) {
					Destroy(ct.gameObject);
				}
				
				if (subWeapon != null) {
					Transform resource = subWeapon.GetIconResourceTypeB<Transform>();
					Transform t = (Transform)Instantiate(resource);
					t.parent = childTransform;
					t.localPosition = Vector3.zero;
					t.localRotation = Quaternion.identity;
					t.localScale = resource.localScale * 1.2f;
					
					t.gameObject.GetComponent<UIButton>().whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
					t.gameObject.AddComponent<EZGUI_Button>().SetParameter(param);
				}
			}
		}
	}
}
