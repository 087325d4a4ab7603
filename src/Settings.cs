/*
 * Settings popup that toggles sound, buys or restores ad removal, and opens the store page. Active
 * plays the open sound and registers the popup with BackButton so the back action reaches OnBack.
 * It then shows the popup and refreshes its icon and price through Init. Back only starts the
 * Close animation, while Close also tells BackButton to go back. Sound state is kept in the
 * SoundOn PlayerPrefs key, which SoundManager also reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Settings : MonoBehaviour, OnBack {

    public static Settings Instance { get; set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void Deactive()
    {
        // Releases the BackButton registration before hiding the object.
        BackButton.Instance.Done();
        gameObject.active = false;
    }

    public void Active()
    {
        SoundManager.Instance.PlaySFX(SFX.popUpOpen, 1);
        BackButton.Instance.SetUp(this);
        this.gameObject.active = true;
        Init();
    }

    [SerializeField]
    private Image soundIconImage;
    [SerializeField]
    private Sprite muteSprite;
    [SerializeField]
    private Sprite unmuteSprite;

    [SerializeField]
    private Text removeAdPriceText;

    public void Init()
    {
        // A missing SoundOn key counts as 1, so sound starts on.
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            soundIconImage.sprite = unmuteSprite;
        }
        else
        {
            soundIconImage.sprite = muteSprite;
        }

        removeAdPriceText.text = MasterControl.Instance.GetPrice(2);
    }

    public void Back()
    {
        GetComponent<Animator>().SetTrigger("Close");
        SoundManager.Instance.PlaySFX(SFX.popUpClose, 1);
    }

    public void Close()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        Back();
        BackButton.Instance.Back(false);
    }

    public void OnBack()
    {
        Back();
    }

    public void Restore()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        MasterControl.Instance.Restore();
        Close();
    }

    public void RemoveAd()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        // Closes before starting the purchase, whereas Restore closes after its call.
        Close();
        MasterControl.Instance.BuyNoAds();
    }

    public void Sound()
    {
        SoundManager.Instance.PlaySFX(SFX.clickSFX, 1);
        Debug.Log("SOUNND");
        // The click plays before the toggle, so it is heard when muting but not when unmuting.
        if (SFXToggle())
        {
            soundIconImage.sprite = unmuteSprite;
        }
        else
        {
            soundIconImage.sprite = muteSprite;
        }
    }

    public void OpenStore()
    {
        Close();
        Application.OpenURL(Controller.storeLink);
    }

    public void Privacy()
    {
        Close();
    }

    public bool SFXToggle()
    {
        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            SoundManager.Instance.StopSFX();
            SoundManager.Instance.StopMusic();
            PlayerPrefs.SetInt("SoundOn", 0);
            return false;
        }
        else
        {
            // Unmuting only sets the flag; music is started only in SoundManager.Start.
            PlayerPrefs.SetInt("SoundOn", 1);
            return true;
        }
    }
}
