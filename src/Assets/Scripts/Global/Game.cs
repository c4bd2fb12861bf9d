/*
 * Holds global gameplay constants, the project's physics layer numbers and a helper that builds a
 * LayerMask from layers. A static constructor precomputes the ground slope rotation.
 */
using UnityEngine;

public static class Game
{
	public const int SUB_WEAPON_SLOT_MAX = 3;		//!< スロットの最大値
	public const float GROUND_DISTANCE	= 13.0f;		//!<	画面の奥行き的な?
	public const float BULLET_DISTANCE	= 12.0f;		//!<	バレットの奥行き限?
	public const float GROUND_SLOPE		= -10.0f;		//!< 地面の傾斜角
	public const float DAMAGE_DISTANCE	= 13.0f;		//!< ダメージは受けるよ奥行き?
	public const float BULLET_SPEED		= 10.0f;		//!< 標準バレットスピード

	public enum Layer
	{
		DEFAULT			=	0,	  TRANSPARENT_FX	  =	1,    IGNORE_RAYCAST  =	2,
		WATER			  =   4,
		GROUND			  =   8,    WALL			  =	9,    PLAYER			  =  10,
		ENEMY			  =  11,    BULLET		  =  12,    ATTACK			  =  13,
		RAY_RECEIVER	  =	14,    UI			  =  15,
	}

	public static int LayerNumber( Layer iLayer )
	{
		return (int)iLayer;
	}
	
	public static LayerMask LayerMask( params Layer[] iLayers )
	{
		int aLayerMask	= 0;

		for ( int i = 0; i < iLayers.Length; ++i )
		{
			// & 31 keeps the shift within an int's 32 bits. For example, PLAYER and ENEMY give
			// (1<<10)|(1<<11) = 3072.
			aLayerMask |= 1 << ( LayerNumber( iLayers[i] ) & 31 );
		}

		return aLayerMask;
	}

	public static float CurrentBulletDistance;

	public static readonly Quaternion GROUND_SLOPE_ROTATION;	//!< 地面の傾斜角の角度、スターティックコンストラクタで値を設定している。

	//!<"スターティックコンストラクタ"
	static Game()
	{
		// The result is a tilt of -10 degrees about the x axis.
		GROUND_SLOPE_ROTATION = Quaternion.Euler( GROUND_SLOPE, 0.0f, 0.0f );
	}

	
}
