/*
 * Runs the session for one level. SetUp stores the level data, counts down to an interstitial ad,
 * passes the level to the level generator with itself as the finish listener, and refreshes the
 * hint and skip labels. Retry and NextLevel start over through Controller.PrepareGame, and
 * OnFinished opens the result panel with the map's level and stars.
 */
using UnityEngine;

public class GameController : MonoBehaviour, ICleanable, IOnLevelFinished
{
    public static GameController Instance { get; set; }

    public GameUI ui;
    public LevelGenerator levelGenerator;

    /// <summary>
    /// Retries left before the hint shows by itself.
    /// </summary>
    public int countHint = 5;

    /// <summary>
    /// Level starts left before the next interstitial ad.
    /// </summary>
    public int countTilAd = 5;

    [SerializeField] private ResultPanel resultPanel;

    private LevelData levelData;

    private void Awake() {
        Instance = this;
    }

    public void SetUp(LevelData levelData) {
        this.levelData = levelData;

        // With the count at 5, the fifth SetUp brings it to 0, which shows an ad and resets the
        // count to 5.
        countTilAd--;
        if (countTilAd <= 0) {
            countTilAd = 5;
            MasterControl.Instance.ShowInterstitial();
        }

        levelGenerator.SetUp(this, levelData);
        ui.UpdateHintAndSkipInfo();
    }

    public void Clean() {
        levelGenerator.Clean();
    }

    public void Show() { gameObject.active = true; }
    public void Hide() { gameObject.active = false; }

    public void Retry() {
        FireBaseManager.Instance.RetryLevel(levelData.level);
        SoundManager.Instance.PlaySFX(SFX.restart, 1);
        Controller.Instance.PrepareGame(levelData);

        // SetUp does not reset this count. Starting at 5, the fifth retry calls OnHint(true), and
        // so does every retry after it.
        countHint--;
        if (countHint <= 0) {
            HintManager.Instance.OnHint(true);
        }
    }

    /// <summary>
    /// Goes to the next level, or back to the menu after the last one.
    /// </summary>
    public void NextLevel() {
        SoundManager.Instance.PlaySFX(SFX.nextLevel, 1);
        // A null next marks the last level.
        if (levelData.next == null) {
            Controller.Instance.PrepareMenu();
            return;
        }
        Controller.Instance.PrepareGame(levelData.next);
    }

    public void SkipLevel() {
        NextLevel();
    }

    /// <summary>
    /// Both calls receive the stars that LevelMap.Finish passes along.
    /// </summary>
    public void OnFinished(LevelMap levelMap, int totalStar = 0) {
        resultPanel.Active();
        resultPanel.SetUp(levelMap.levelData.level, totalStar);
    }
}
