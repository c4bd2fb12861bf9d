// Stand-in for the EZ GUI asset: only what the game's scripts and the start call.

/// <summary>Pointer information of EZ GUI; the scripts only use its event kinds.</summary>
public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
}
