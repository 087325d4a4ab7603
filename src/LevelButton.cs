/*
 * A level-select button. SetUp stores the level and the listener, writes the number and tints the
 * text and medals; Clean then shows the level's stored star count as claimed or empty medals.
 * Select plays a click and reports the button to the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour, IButtonSelectListenner, ICleanable
{
    [SerializeField] private Text levelText;
    [SerializeField] private Image[] medalImages;
    [SerializeField] private Sprite claimedSprite;
    [SerializeField] private Sprite defaultSprite;

    public LevelData levelData;
    public LevelButton next;

    private IOnButtonSelected listenner;

    public void SetUp(LevelData levelData, IOnButtonSelected listenner, Color color) {
        this.levelData = levelData;
        this.listenner = listenner;
        levelText.text = levelData.level.ToString();
        levelText.color = color;
        // The medal images are tinted with the colour passed in; their sprites are left to Clean.
        for (int i = 0; i < medalImages.Length; i++) {
            medalImages[i].color = color;
        }
        Clean();
    }

    /// <summary>
    /// Re-reads the level's medals; does nothing before SetUp.
    /// </summary>
    public void Clean() {
        if (levelData == null)
            return;
        int totalStar = PrefInfo.GetTotalStarForLevel(levelData.level);
        for (int i = 0; i < medalImages.Length; i++) {
            // A level with 2 stars shows medals 0 and 1 as claimed and medal 2 as empty.
            medalImages[i].sprite = i < totalStar ? claimedSprite : defaultSprite;
        }
    }

    public void Select() {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        // listenner is set only in SetUp, so Select must come after it.
        listenner.OnSelected(this);
    }

    public void Active() { gameObject.active = true; }
    public void Deactive() { gameObject.active = false; }
}
