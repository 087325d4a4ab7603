/*
 * Contract for being told that a level map has finished, with the stars earned defaulting to zero.
 */
using UnityEngine;

public interface IOnLevelFinished
{
    void OnFinished(LevelMap levelMap, int totalStar = 0);
}
