/*
 * Rules for a star-collection level. Each Star hit by a matching block calls Check, which updates
 * the requirement display. Once all required stars are hit, Check scores the medal and then
 * finishes the level. DoSlice counts slices, and OnClean resets both counters for a replay.
 */
using UnityEngine;

public class LevelMap_Mode1 : LevelMap
{
    public int totalPossibleSlice = 1;
    public int totalStar = 1;

    public int currentTotalStar = 0;
    public int currentTotalSlice = 0;

    public override void CalculateMedal()
    {
        int totalStar = 3;

        // Each slice beyond the allowance costs one star, up to two: with an allowance of 1,
        // taking 3 slices gives an excess of 2, which leaves 1 star.
        int star = Mathf.Clamp(currentTotalSlice - totalPossibleSlice, 0, 2);
        totalStar -= star;

        if(currentTotalStar < this.totalStar)
        {
            totalStar = 0;
        }

        totalEarnedStar = totalStar;

        PrefInfo.SetTotalStarForLevel(levelData.level, totalStar);
    }

    public override void Check()
    {
        currentTotalStar++;

        SoundManager.Instance.PlaySFX(SFX.star, 1);

        SetRequirement();

        if(currentTotalStar >= totalStar)
        {
            CalculateMedal();

            Finish();
        }
    }

    public override void DoSlice()
    {
        currentTotalSlice++;
    }

    public override void OnBlockDetroyed(Block block, float mass)
    {
    }

    public override void OnClean()
    {
        currentTotalSlice = 0;
        currentTotalStar = 0;
    }

    public override void OnStarBoxDestroyed(StarBox starBox)
    {
    }

    public override void SetRequirement()
    {
        GameController.Instance.ui.SetRequirement_Mode1(currentTotalSlice, totalPossibleSlice, currentTotalStar, totalStar);
    }
}
