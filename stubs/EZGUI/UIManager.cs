// Stand-in for the EZ GUI asset: only what the game's scripts and the start call.
using UnityEngine;

/// <summary>Hands the pointer (mouse button 0) to the controls, once per frame before Update.</summary>
public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	public Camera rayCamera;
	public int rayMask = -1;

	UIButton mPressed;	// control pressed at the start of the current gesture

	void Awake()
	{
		instance = this;
		PlayerLoop.BeforeUpdate += DispatchPointer;
	}

	void OnDestroy()
	{
		PlayerLoop.BeforeUpdate -= DispatchPointer;
	}

	void DispatchPointer()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Collider hit = Raycast(Input.mousePosition);
			UIButton target = hit != null ? hit.GetComponent<UIButton>() : null;
			mPressed = IsPressable(target) ? target : null;
			if (mPressed != null) mPressed.OnInput(POINTER_INFO.INPUT_EVENT.PRESS);
		}

		if (Input.GetMouseButtonUp(0))
		{
			// The gesture ends on the control it started on, wherever the pointer is now.
			UIButton pressed = mPressed;
			mPressed = null;
			if (pressed != null) pressed.OnInput(POINTER_INFO.INPUT_EVENT.TAP);
			if (pressed != null) pressed.OnInput(POINTER_INFO.INPUT_EVENT.RELEASE);
		}
	}

	/// <summary>What a finger at that screen point touches: the nearest collider on the UI layers (null when none).
	/// A collider without a control (a window's backdrop) takes the finger too.</summary>
	public Collider Raycast(Vector3 screenPoint)
	{
		if (rayCamera == null) return null;
		Ray ray = rayCamera.ScreenPointToRay(screenPoint);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, Mathf.Infinity, rayMask)) return null;
		return hit.collider;
	}

	static bool IsPressable(UIButton button)
	{
		if (button == null) return false;
		if (!button.gameObject.active || !button.controlIsEnabled || button.IsHidden()) return false;
		Collider buttonCollider = button.collider;
		return buttonCollider == null || buttonCollider.enabled;
	}
}
