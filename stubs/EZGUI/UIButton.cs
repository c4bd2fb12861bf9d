// Stand-in for the EZ GUI asset: only what the game's scripts and the start call.
using UnityEngine;

/// <summary>A button: when it gets the pointer event whenToInvoke, it calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public Color color = Color.white;

	int mState;
	bool mHidden;

	public void Hide(bool tf) { mHidden = tf; }

	public bool IsHidden() { return mHidden; }

	/// <summary>Shows the state with that index (0 normal, 1 over, 2 active, 3 disabled).</summary>
	public void SetState(int s) { mState = s; }

	/// <summary>Index of the state last set with SetState.</summary>
	public int GetState() { return mState; }

	public void SetColor(Color c) { color = c; }

	/// <summary>Called by UIManager with a pointer event for this control; invokes the method right away.</summary>
	public void OnInput(POINTER_INFO.INPUT_EVENT evt)
	{
		if (evt != whenToInvoke) return;
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke)) return;

		PlayerLoop.Call(scriptWithMethodToInvoke, methodToInvoke, null);
	}
}
