/*
 * Writes the in-game counters into four Text fields and forwards the hint, skip and buy-skip
 * buttons. Hint and Skip hand the level generator's selected map to HintManager, then re-read the
 * hint and skip totals from PrefInfo, so the labels show whatever those calls stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    [SerializeField] private Text sliceText;
    [SerializeField] private Text requirementText;
    [SerializeField] private Text hintText;
    [SerializeField] private Text skipText;

    public void Show() { gameObject.active = true; }
    public void Hide() { gameObject.active = false; }

    public void UpdateHintAndSkipInfo() {
        hintText.text = PrefInfo.GetTotalHint().ToString();
        skipText.text = PrefInfo.GetTotalSkip().ToString();
    }

    public void SetRequirement_Mode1(int currentTotalSlice, int totalPossibleSlice, int currentTotalStar, int totalStar) {
        sliceText.text = currentTotalSlice + "/" + totalPossibleSlice;
        // Shows the stars collected against the total, in white.
        requirementText.text = currentTotalStar + "/" + totalStar;
        requirementText.color = Color.white;
    }

    /// <summary>
    /// The mass text takes the colour of the block type to destroy.
    /// </summary>
    public void SetRequirement_Mode2(int currentTotalSlice, int totalPossibleSlice, float currentTotalMass, int totalMass, BlockType type) {
        sliceText.text = currentTotalSlice + "/" + totalPossibleSlice;
        // The mass is truncated, not rounded: 1.9 of 2 shows as "1/2".
        requirementText.text = (int)currentTotalMass + "/" + totalMass;
        requirementText.color = Color.white;
        // None keeps white. Any other type picks material (int)type - 1, so type 1 takes the first
        // theme colour.
        if (type != BlockType.None)
            requirementText.color = Controller.Instance.themeMaterials[(int)type - 1].color;
    }

    public void SetRequirement_Mode3(int currentTotalSlice, int totalPossibleSlice, int currentTotalStarBox, int totalStarBox) {
        // Mode 3 uses the same layout as mode 1, with star boxes in place of stars.
        SetRequirement_Mode1(currentTotalSlice, totalPossibleSlice, currentTotalStarBox, totalStarBox);
    }

    public void Hint() {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        // Uses the map that the level generator currently has selected.
        HintManager.Instance.UseHint(GameController.Instance.levelGenerator.selectedLevelMap);
        UpdateHintAndSkipInfo();
    }

    public void Skip() {
        HintManager.Instance.UseSkip(GameController.Instance.levelGenerator.selectedLevelMap);
        UpdateHintAndSkipInfo();
    }

    public void GetMoreSkip() {
        Purchaser.Instance.BuySkip();
    }
}
