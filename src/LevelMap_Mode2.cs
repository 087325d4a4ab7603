/*
 * Tracks a level won by destroying blocks of one chosen type until their mass reaches a target.
 * Each slice raises a counter, and each matching destroyed block updates the mass and refreshes
 * the requirement display. Once the mass reaches the target, the level scores stars and finishes.
 */
using UnityEngine;

public class LevelMap_Mode2 : LevelMap {
    public int totalPossibleSlice = 0;
    public int currentTotalSlice = 0;
    public float currentTotalMass = 0;
    public int totalMass = 100;
    public BlockType type = BlockType.None;

    public override void CalculateMedal() {
        int star = 3;
        // Each slice beyond the allowed count costs one star, at most two. With 5 allowed and 7
        // made, extraCutStar is 2 and one star remains.
        int extraCutStar = Mathf.Clamp(currentTotalSlice - totalPossibleSlice, 0, 2);
        star -= extraCutStar;
        if ((int)currentTotalMass < totalMass)
            star = 0;
        totalEarnedStar = star;
        PrefInfo.SetTotalStarForLevel(levelData.level, star);
    }

    public override void Check() {
        SetRequirement();
        if (currentTotalMass >= totalMass) {
            CalculateMedal();
            Finish();
        }
    }

    public override void DoSlice() {
        currentTotalSlice++;
    }

    public override void OnClean() {
        currentTotalSlice = 0;
        currentTotalMass = 0;
    }

    public override void SetRequirement() {
        GameController.Instance.ui.SetRequirement_Mode2(currentTotalSlice, totalPossibleSlice, currentTotalMass, totalMass, type);
    }

    public override void OnBlockDetroyed(Block block, float mass) {
        if (block.type == type) {
            // The reported mass replaces the running value rather than being added to it.
            currentTotalMass = mass;
            Check();
        }
    }

    public override void OnStarBoxDestroyed(StarBox starBox) {
    }
}
