/*
 * Rules for a star-box level. A destroyed StarBox is counted only after the Checking coroutine
 * waits 1.7 seconds. Reaching the required number of boxes scores the medal and finishes the
 * level. OnClean resets the counters and raises the cleaning flag, so a pending Checking exits
 * without counting its box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelMap_Mode3 : LevelMap
{
    public int totalPossibleSlice = 0;
    public int totalStarBox = 1;

    public int currentTotalSlice;
    public int currentTotalStarBox;

    private bool cleaning = false;

    public override void CalculateMedal()
    {
        int totalStar = 3;

        // With the default allowance of 0, every slice costs a star: 1 slice leaves 2 stars, and 2
        // or more slices leave 1.
        int star = Mathf.Clamp(currentTotalSlice - totalPossibleSlice, 0, 2);

        totalStar -= star;

        if(currentTotalStarBox < this.totalStarBox)
        {
            totalStar = 0;
        }

        totalEarnedStar = totalStar;

        PrefInfo.SetTotalStarForLevel(levelData.level, totalStar);
    }

    public override void Check()
    {
        currentTotalStarBox++;

        SetRequirement();

        if(currentTotalStarBox >= totalStarBox)
        {
            CalculateMedal();

            Finish();
        }
    }

    public override void DoSlice()
    {
        currentTotalSlice++;
    }

    public override void OnClean()
    {
        cleaning = true;
        currentTotalSlice = 0;
        currentTotalStarBox = 0;
    }

    public override void SetRequirement()
    {
        GameController.Instance.ui.SetRequirement_Mode3(currentTotalSlice, totalPossibleSlice, currentTotalStarBox, totalStarBox);
    }

    public override void OnBlockDetroyed(Block block, float mass)
    {
    }

    public override void OnStarBoxDestroyed(StarBox starBox)
    {
        StartCoroutine(Checking());
    }

    IEnumerator Checking()
    {
        // Clears the flag so that a clean made before this coroutine started does not cancel it.
        cleaning = false;

        float timer = 1.7f;

        while(timer > 0f)
        {
            if (cleaning) yield break;

            timer -= Time.deltaTime;

            yield return null;
        }

        Check();
    }
}
