/*
 * Collects the store, ad and leaderboard actions in one place. A rewarded ad records which reward
 * it is for, and its result callback pays that reward only when the ad finished. The purchase
 * callback grants hints or skips, or saves the remove-ads flag that ShowInterstitial checks. The
 * price, restore and buy calls forward to Purchaser.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MasterControl : MonoBehaviour
{
    public static MasterControl Instance { get; set; }

    [SerializeField] private ResultPanel resultPanel;

    private RewardType rewardType;

    private void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Reports every medal earned to the leaderboard.
    /// </summary>
    public void PushScore() {
        // Sums the stars of every chapter, from 1 to Controller.totalChapter.
        int total = 0;
        for (int chapter = 1; chapter <= Controller.totalChapter; chapter++) {
            total += PrefInfo.GetTotalStarForChapter(chapter);
        }
        // The report's result is ignored.
        Social.ReportScore(total, GPGSIds.leaderboard_top_levels, (bool success) => { });
    }

    public void ShowRewardedAd(RewardType type) {
        // Stored before the ad is shown, because the result callback reads it and may run during
        // Show.
        rewardType = type;
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result) {
        // Skipped and failed ads give nothing.
        if (result != ShowResult.Finished)
            return;

        if (rewardType == RewardType.Hint) {
            HintManager.Instance.OnHint();
        } else if (rewardType == RewardType.Skip) {
            HintManager.Instance.OnSkip();
        } else if (rewardType == RewardType.Star) {
            resultPanel.OnWatchAd();
        }
    }

    /// <summary>
    /// Shows nothing once "remove ads" is bought.
    /// </summary>
    public void ShowInterstitial() {
        // Reads the flag that OnPurchased saves for the remove-ads product.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
            return;
        Advertisement.Show("video", new ShowOptions());
    }

    public void OnPurchased(string id) {
        if (id == Purchaser.PRODUCT_15_HINT) {
            HintManager.Instance.GetMoreHint();
        } else if (id == Purchaser.PRODUCT_10_SKIP) {
            HintManager.Instance.GetMoreSkip();
        } else if (id == Purchaser.PRODUCT_REMOVE_ADS) {
            PlayerPrefs.SetInt("RemoveAds", 1);
            FireBaseManager.Instance.LogRemoveAd();
        }
    }

    public string GetPrice(int i) {
        // i indexes whatever list Purchaser.GetPrices returns.
        return Purchaser.Instance.GetPrices()[i];
    }

    public void Restore() {
        Purchaser.Instance.RestorePurchases();
    }

    public void BuyNoAds() {
        Purchaser.Instance.BuyRemoveAds();
    }
}
