/*
 * Runs a state machine over a target, with a dictionary from each state to an object whose Enter,
 * Exit and Execute receive the machine; a state missing from the dictionary does nothing.
 * ChangeState calls Exit on the old state, records it as previous, then calls Enter, so Enter sees
 * the new state as current.
 */
using System.Collections.Generic;

/// <summary>
/// 状態 S ごとの処理を持つ有限状態機械（表に無い状態は何もしない）
/// </summary>
public class EL_FSM2<S, T>
{
	private T mTarget;									//!< 操作対象
	private Dictionary<S, EL_FSMState2<S, T>> mStates;	//!< 状態 / 処理
	private S mCurrentState;							//!< 現在の状態
	private S mPreviousState;							//!< 前の状態

	public EL_FSM2( T iTarget, Dictionary<S, EL_FSMState2<S, T>> iStates )
	{
		mTarget = iTarget;
		mStates = iStates;
		// Starts in default(S), such as the enum value 0, and no Enter runs for it.
		mCurrentState = default(S);
		mPreviousState = default(S);
	}

	//!< 状態変更（Enter の中から呼ばれた時はそちらが後に勝つ）
	public void ChangeState( S iState )
	{
		EL_FSMState2<S, T> aState;
		if ( mStates.TryGetValue( mCurrentState, out aState ) )
		{
			aState.Exit( this );
		}

		mPreviousState = mCurrentState;
		mCurrentState = iState;

		if ( mStates.TryGetValue( mCurrentState, out aState ) )
		{
			aState.Enter( this );
		}
	}

	//!< 現在の状態の処理
	public void Execute()
	{
		EL_FSMState2<S, T> aState;
		if ( mStates.TryGetValue( mCurrentState, out aState ) )
		{
			aState.Execute( this );
		}
	}

	public S GetCurrentState()
	{
		return mCurrentState;
	}

	public S GetPreviousState()
	{
		return mPreviousState;
	}

	public T GetTarget()
	{
		return mTarget;
	}
}
