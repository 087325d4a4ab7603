/*
 * Tracks the player's hint and skip balances, stored through PrefInfo, and spends them on the
 * current level. UseHint and UseSkip take the selected LevelMap and remember it. They charge one
 * unit, or show a rewarded ad when the balance is zero. OnHint and OnSkip do the work through
 * GameController and log the use to Firebase. Instance is set only in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HintManager : MonoBehaviour {
    public static HintManager Instance;

    /// <summary>
    /// Cached copies; UseHint and UseSkip reload them from PrefInfo before deciding, so the saved
    /// value is what counts.
    /// </summary>
    public int totalHint, totalSkip;
    LevelMap selectedLevelMap;

    // Use this for initialization
    void Start () {
        Instance = this;

        totalHint = PrefInfo.GetTotalHint();
        totalSkip = PrefInfo.GetTotalSkip();
    }

    public bool UseHint(LevelMap selectedLevelMap) {
        if (selectedLevelMap == null) return false;

        totalHint = PrefInfo.GetTotalHint();
        this.selectedLevelMap = selectedLevelMap;

        // A level whose hint was already shown replays it through the auto path without charging a
        // hint.
        if (PrefInfo.IsHintUsedForThisLevel(selectedLevelMap.levelData.level)) {
            OnHint(true);
            return true;
        }

        // The non-auto OnHint always returns true because its coroutine runs later, so the hint
        // is charged only when the map has one to show.
        if (totalHint > 0) {

            bool isSuccess = selectedLevelMap.hint != null && OnHint();
            if (isSuccess) {
                totalHint -= 1;
                PrefInfo.SetTotalHint(totalHint);
                return true;
            }

            return false;
                      
        }
        else {
            // prompt supply finish
            MasterControl.Instance.ShowRewardedAd(RewardType.Hint);
            // The ad path also returns true, so a true result does not mean a hint was shown or
            // charged.
            return true;
        }
    }

    public bool OnHint(bool autoHint = false) {
        if (autoHint) {
            this.selectedLevelMap = GameController.Instance.levelGenerator.selectedLevelMap;
            if (this.selectedLevelMap == null) return false;

            // RandomRange with int arguments excludes the upper bound, so countHint is set to 5 or
            // 6.
            GameController.Instance.countHint = Random.RandomRange(5, 7);
            GameController.Instance.countTilAd += 2;
            GameController.Instance.Retry();

            if (selectedLevelMap.ShowHint()) {
                PrefInfo.SetLevelHint(selectedLevelMap.levelData.level);
                SoundManager.Instance.PlaySFX(SFX.hint, 1f);
                try
                {
                    Debug.Log(selectedLevelMap.levelData.level);
                    FireBaseManager.Instance.LogUseHint(selectedLevelMap.levelData.level);
                }
                catch { Debug.Log("ERROR FIREBASE"); }
                return true;
            }
            return false;
        }
        else {
            // The map is not checked here; the coroutine reads the map from the level generator
            // again after its delay.
            StartCoroutine(WaitForHint());
            return true;
        }
    }

    IEnumerator WaitForHint() {
        GameController.Instance.countHint = Random.RandomRange(5, 7);
        GameController.Instance.countTilAd += 2;
        GameController.Instance.Retry();

        // ShowHint runs 0.4 seconds after Retry, on whichever map the level generator holds at
        // that moment.
        yield return new WaitForSeconds(.4f);

        this.selectedLevelMap = GameController.Instance.levelGenerator.selectedLevelMap;

        if (selectedLevelMap.ShowHint()) {
            PrefInfo.SetLevelHint(selectedLevelMap.levelData.level);
            SoundManager.Instance.PlaySFX(SFX.hint, 1f);
            try
            {
                Debug.Log(selectedLevelMap.levelData.level);
                FireBaseManager.Instance.LogUseHint(selectedLevelMap.levelData.level);
            }
            catch { Debug.Log("ERROR FIREBASE"); }
        }
    }

    public void OnSkip() {
        // selectedLevelMap is set by UseSkip or UseHint; if neither has run, this method does
        // nothing.
        if (selectedLevelMap == null) return;

        GameController.Instance.SkipLevel();

        try
        {
            FireBaseManager.Instance.LogUseSkip(selectedLevelMap.levelData.level);
        }
        catch { Debug.Log("ERROR FIREBASE"); }
    }

    public bool UseSkip(LevelMap selectedLevelMap) {
        if (selectedLevelMap == null) return false;

        totalSkip = PrefInfo.GetTotalSkip();
        this.selectedLevelMap = selectedLevelMap;

        if (totalSkip > 0) {
            OnSkip();
            // The skip is performed first, and only then is the balance lowered and saved.
            totalSkip -= 1;
            PrefInfo.SetTotalSkip(totalSkip);
            return true;
        }
        else {

            MasterControl.Instance.ShowRewardedAd(RewardType.Skip);
            return true;
        }
    }

    public void GetMoreHint() {
        // Adds a fixed 10 and saves it at once, since UseHint reloads the count from PrefInfo and
        // would otherwise drop the change.
        totalHint += 10;
        PrefInfo.SetTotalHint(totalHint);
        GameController.Instance.ui.UpdateHintAndSkipInfo();
    }

    public void GetMoreSkip() {
        totalSkip += 10;
        PrefInfo.SetTotalSkip(totalSkip);
        GameController.Instance.ui.UpdateHintAndSkipInfo();
    }
}
