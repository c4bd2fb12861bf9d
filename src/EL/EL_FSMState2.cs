/// <summary>
/// EL_FSM2 の状態
/// </summary>
public abstract class EL_FSMState2<S, T>
{
	//!< 状態に入った時
	public abstract void Enter( EL_FSM2<S, T> iFSM );

	//!< 毎回の処理
	public abstract void Execute( EL_FSM2<S, T> iFSM );

	//!< 状態から出る時
	public abstract void Exit( EL_FSM2<S, T> iFSM );
}
