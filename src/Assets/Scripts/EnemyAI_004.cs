/*
 * Keeps the base behavior unchanged: normal pattern, then NONE at zero HP.
 */
using UnityEngine;

public class EnemyAI_004 : EnemyAI
{
}
