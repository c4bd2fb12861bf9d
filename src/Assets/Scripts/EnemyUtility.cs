using UnityEngine;

/// <summary>
/// NONE is 0, so a default value reads as no pattern; later members count up in order, so inserting
/// one shifts every value after it.
/// </summary>
public enum EnemyPattern {
	NONE = 0,					//<! それ以外
	
	NORMAL,						//<! 直進
	CURVE,						//<! 直進＋カーブ
	JUMP,						//<! ジャンプ
	STOP_AND_GO,				//<! 停止と直進
	BOSS_101_NORMAL,			//<! ボス101 直進
	BOSS_101_WEAKEN,			//<! ボス101 直進 (弱攻撃)
	BOSS_101_BURST,				//<! ボス101 直進 (強攻撃)
	BOSS_102_NORMAL,			//<! ボス102 直進
	BOSS_102_BACK,				//<! ボス102 直進+後退
	BOSS_102_SLIDE,				//<! ボス102 横移動
	BOSS_103_BACK,				//<! ボス103 直進+後退
}

public enum EnemyAction {
	NONE = 0,					//<! それ以外
	
	IDLE,						//<! 何もしない
	INVATION,					//<! 侵攻
	INVATION_CURVE,				//<! 侵攻(カーブ)
	INVATION_JUMP,				//<! 侵攻(ジャンプ)
	INVATION_LINE_STEP,			//<! 侵攻(階段状)
	INVATION_SLIDE,				//<! 侵攻(横移動)
	
	LINE_STEP,					//<! 格子スライド
	
	/** 戦闘 **/
	ATTACK,						//<! 攻撃
	BURST_ATTACK,				//<! 強攻撃
	DETH,						//<! 消滅
	
	BACK,						//<! 後退
	BACK_CURVE,					//<! 後退(カーブ)
	BACK_LINE_STEP,				//<! 後退(階段状)
	
	WARP,						//<! ワープ
}
