/*
 * Static helpers that create one-off visual effects from prefabs set on the EffectPool singleton:
 * enemy death bursts with score stones, a flying score-stone icon, a wave cut-in, damage cut-ins
 * and sub-weapon cut-ins. The wave cut-in and the sub-weapon cut-ins are created once and kept in
 * mWaveAppearEffect and mSubWeaponCutin for reuse. The other effects are instantiated on every
 * call. ResetUseSubWeaponCutin destroys the kept sub-weapon cut-ins so the next use creates them
 * again.
 */
using UnityEngine;

public class EffectPool : EL_ObjectPool<EffectPool>
{
	public GameObject	ScoreStoneEffect;
	public GameObject	ScoreStoneIcon;
	public GameObject	ScoreStoneIconUI;
	
	public GameObject[]	DethEffect;
	public float		DethEffectSeconds = 0f;
	
	public GameObject	WaveAppearEffect;
	public GameObject	mWaveAppearEffect = null;
	
	public GameObject[]	HPDamageEffect;
	/// <summary>
	/// The prefab array and the instance array below share the same index, so
	/// GenerateUseSubWeaponCutin takes indices 0 to 4.
	/// </summary>
	public GameObject[]	SubWeaponCutin = new GameObject[ 5 ];
	
	private GameObject[] mSubWeaponCutin = new GameObject[ 5 ];

	public static Vector3	TargetPosition;

	/// <summary>
	/// 敵死亡エフェクト生成
	/// </summary>
	/// <param name='iPosition'>
	/// I position.
	/// </param>
	/// <param name='Index'>
	/// Index.
	/// </param>
	public static void GenerateDethEffect( Vector3 iPosition, int Index )
	{
		EffectPool sInstance = EffectPool.GetInstance();
		
		// An index of 100 or more skips the death burst and creates only the score stone. A lower
		// index selects a DethEffect prefab, which then gets frame animation and is destroyed
		// after DethEffectSeconds.
		if( Index < 100 )
		{
			GameObject	lDethEffect_ = Generate( sInstance.DethEffect[ Index ], iPosition, Quaternion.identity );
			EL_FrameAnimation lScript_ = lDethEffect_.AddComponent<EL_FrameAnimation>();
			lScript_.Setup( lDethEffect_.animation );
			
			Destroy( lDethEffect_, sInstance.DethEffectSeconds );
		}
		Generate ( sInstance.ScoreStoneEffect, iPosition, Quaternion.identity );
	}
	
	/// <summary>
	/// 2D面エフェクト生成
	/// </summary>
	public static void Generate2DEffect()
	{
		EffectPool sInstance = EffectPool.GetInstance();
		
		// The icon is instantiated at its prefab's own position. Its ScoreStoneIcon component gets
		// a target 10 units lower in Z than the UI icon.
		GameObject lScoreStoneIcon_ = ( GameObject )GameObject.Instantiate( sInstance.ScoreStoneIcon );
		Vector3 lScoreStoneIconPos_ = sInstance.ScoreStoneIconUI.transform.position;
		lScoreStoneIconPos_.z -= 10;
		lScoreStoneIcon_.GetComponent<ScoreStoneIcon>().TargetPosition = lScoreStoneIconPos_;
	}
	
	/// <summary>
	/// スコアベース取得
	/// </summary>
	public static void LightStone()
	{
		EffectPool sInstance = EffectPool.GetInstance();
		// The tint starts only when no animation is playing, so repeated calls do not restart it
		// partway through.
		if( sInstance.ScoreStoneIconUI.animation.isPlaying == false )
		{
			sInstance.ScoreStoneIconUI.animation.Play( "ScoreStone_Tint" );
		}
	}
	
	/// <summary>
	/// 波到来エフェクト生成
	/// </summary>
	public static void GenerateWaveAppearEffect( int waveNo )
	{
		EffectPool sInstance = EffectPool.GetInstance();
		
		// The wave cut-in is created on the first call and reused after that; each call sets the
		// wave number and replays the effect.
		if( sInstance.mWaveAppearEffect == null )
		{
			sInstance.mWaveAppearEffect = ( GameObject )GameObject.Instantiate( sInstance.WaveAppearEffect );
		}
		
		// If no WaveCutinController is found under the instance, the call ends with nothing
		// played.
		WaveCutinController lWaveCutin_ = sInstance.mWaveAppearEffect.GetComponentInChildren<WaveCutinController>();
		if( lWaveCutin_ != null )
		{
			lWaveCutin_.SetWaveNumber( waveNo );
			lWaveCutin_.PlayEffect();
		}
	}
	
	/// <summary>
	/// プレイヤーダメージカットインエフェクトを作る
	/// </summary>
	/// <param name='index'>
	/// エフェクトにつける番号
	/// </param>
	public static void GeneratePlayerDamageCutin( int index )
	{
		EffectPool sInstance = EffectPool.GetInstance();
		
		// A new cut-in is instantiated on every call and is not kept here.
		GameObject lHPDamageCutin_ = ( GameObject )GameObject.Instantiate ( sInstance.HPDamageEffect[ index ] );
	}
	
	/// <summary>
	/// サブウェポンUI
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	public static void GenerateUseSubWeaponCutin( int index )
	{
		EffectPool sInstance = EffectPool.GetInstance();

		// Each slot is created on first use. Later calls replay Cutin_Diflu on the same instance.
		if (sInstance.mSubWeaponCutin[index] == null)
		{
			sInstance.mSubWeaponCutin[index] = ( GameObject )GameObject.Instantiate ( sInstance.SubWeaponCutin[ index ] );
		}
		sInstance.mSubWeaponCutin[ index ].GetComponentInChildren<Animation>().Play( "Cutin_Diflu" );
	}
	
	/// <summary>
	/// 使用エフェクト終了時処理
	/// </summary>
	public static void ResetUseSubWeaponCutin()
	{
		EffectPool sInstance = EffectPool.GetInstance();
		// Clears all five slots so that the next GenerateUseSubWeaponCutin instantiates them
		// again.
		for ( int i = 0; i < 5; i ++ )
		{
			Destroy( sInstance.mSubWeaponCutin[ i ] );
			sInstance.mSubWeaponCutin[ i ] = null;
		}
	}
}
