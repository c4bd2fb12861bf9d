/*
 * Object pool type for bullets; each BulletController Awake increments BulletCount.
 */
using UnityEngine;


public class BulletPool : EL_ObjectPool<BulletPool>
{
	public static int BulletCount = 0;
}
