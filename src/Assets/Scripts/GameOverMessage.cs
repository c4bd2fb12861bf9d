/*
 * Serializable record of message lines, a fixed flag and a stage range.
 */
using UnityEngine;

[System.Serializable]

 public class GameOverMessage
{
    public string[] MessageItems;
    public bool IsFixed;
    public int minStage;
    public int maxStage;

}
