/*
 * Popup offering to skip the selected level. Active registers it with BackButton, plays the open
 * sound, and Init shows the video icon only when no skips are stored, fills in the price and tints
 * the button panel by chapter. UseSkip and GetMoreSkip close the panel first and then hand off to
 * the game UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipPanel : MonoBehaviour, OnBack, ICleanable {
    [SerializeField]
    private Image watchVideoIcon;
    [SerializeField]
    private Image buttonPanel;
    [SerializeField]
    private Text priceText;

    public void Clean() {

    }
    void Start() {
    }
    public void Deactive() {
        BackButton.Instance.Done();
        gameObject.active = false;
    }

    public void Active() {
        SoundManager.Instance.PlaySFX(SFX.popUpOpen, 1f);
        BackButton.Instance.SetUp(this);
        gameObject.active = true;
        Init();
    }

    public void Init() {
        if (PrefInfo.GetTotalSkip() > 0) {
            watchVideoIcon.gameObject.active = false;
        } else {
            watchVideoIcon.gameObject.active = true;
        }

        priceText.text = MasterControl.Instance.GetPrice(1);
        int numLevel = PrefInfo.GetSelectedLevel();
        buttonPanel.color = Controller.Instance.themeMaterials [(numLevel - 1) / Controller.totalLevelPerChapter].color;
    }

    public void Back() {
        GetComponent<Animator>().SetTrigger("Close");
        SoundManager.Instance.PlaySFX(SFX.popUpClose, 1f);
    }

    /// <summary>
    /// Button closing plays the Animator trigger and also calls BackButton.Back(false), while the
    /// back-key path through OnBack only runs Back.
    /// </summary>
    public void Close() {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1f);
        Back();
        BackButton.Instance.Back(false);
    }

    public void OnBack() {
        Back();
    }

    public void GetMoreSkip() {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1f);
        Close();
        GameController.Instance.ui.GetMoreSkip();
    }

    public void UseSkip() {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1f);
        Close();
        GameController.Instance.ui.Skip();
    }
}
