/*
 * Level record holding a level number, a game mode that defaults to Mode1, and a link to the next
 * level.
 */
using UnityEngine;

[System.Serializable]
public class LevelData: MonoBehaviour 
{
    public int level;
    public Mode mode;

    public LevelData next;

    public LevelData(int level, Mode mode = Mode.Mode1)
    {
        this.level = level;
        this.mode = mode;
    }
}
