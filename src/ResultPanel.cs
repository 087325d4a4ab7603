/*
 * End-of-level result popup. SetUp resets the medals, shows the ad button when fewer than three
 * stars were earned, picks a congratulation line and starts PrepareMedal, which pops one medal per
 * star with a sound between each. NextLevel and Retry share canPress, so only the first press
 * acts, and press then halts the medal sequence. OnWatchAd replays the sequence with three medals
 * and saves three stars for the current level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour, OnBack, ICleanable {
    [SerializeField]
    private Image [] medalImages;
    [SerializeField]
    private Image [] medalImages2;
    [SerializeField]
    private Sprite claimedSprite;
    [SerializeField]
    private Sprite defaultSprite;
    [SerializeField]
    private Image buttonPanel;
    [SerializeField]
    private Text congratText;
    private bool canPress = true;
    private bool press;
    private int currentLevel;
    [SerializeField]
    private GameObject watchAdButton;

    /// <summary>
    /// Resets the press guard and hides and restores the first three medal images, so medalImages2
    /// needs at least three entries.
    /// </summary>
    public void Clean() {
        canPress = true;
        press = false;
        for (int i =0; i<3; i++){
            medalImages2[i].gameObject.active = false;
            medalImages2[i].color = new Color(1, 1, 1, 1);
            medalImages2[i].transform.localScale = Vector3.one;
        }

    }

    public void WatchAd3Star(){
        MasterControl.Instance.ShowRewardedAd(RewardType.Star);
    }

    public void OnWatchAd(){
        Clean();
        watchAdButton.active = false;
        StartCoroutine(PrepareMedal(3));
        PrefInfo.SetTotalStarForLevel(currentLevel, 3);
    }

    public void NextLevel(){
        if (!canPress) {
            return;
        }
        canPress = false;
        GameController.Instance.NextLevel();
        Close();
        press = true;
    }

    public void Retry(){
        if (!canPress) {
            return;
        }
        canPress = false;
        GameController.Instance.Retry();
        Close();
        press = true;
    }

    public void SetUp(int level, int totalStar){
        Clean();
        if (totalStar < 3) {
            watchAdButton.active = true;
        } else {
            watchAdButton.active = false;
        }
        // The integer Range excludes its maximum, so rand is 0 to 4, choosing one of five texts in
        // row totalStar - 1.
        int rand = Random.Range(0, 5);
        congratText.text = "Try again later";
        if (totalStar != 0) {
            // If the lookup fails, the default text is kept.
            try {
                congratText.text = Controller.congratTexts [totalStar - 1, rand].ToUpper();
            } catch {
                congratText.text = "Try again later";
            }
        }

        StartCoroutine(PrepareMedal(totalStar));
        this.currentLevel = level;
        // Chapter tint: if totalLevelPerChapter were 10, level 10 gives 9 / 10 = 0 and level 11
        // gives 1.
        buttonPanel.color = Controller.Instance.themeMaterials[(level - 1) / Controller.totalLevelPerChapter].color;

    }

    private IEnumerator MedalPop(int i) {
        Transform medal = medalImages2[i].transform;
        Image image = medalImages2[i];
        medal.gameObject.active = true;
        Color c = image.color;
        c.a = 0;
        image.color = c;
        c.a = 1;
        medal.localScale = new Vector3(2, 2, 1);
        // Each frame the scale closes 20% of the gap to 1; the gap goes 1, 0.8, 0.64 and drops
        // below 0.02 after about 18 frames, and then the values are snapped.
        while (medal.localScale.x > 1.02f) {
            medal.localScale = Vector3.Lerp(medal.localScale, new Vector3(1, 1), 0.2f);
            image.color = Color.Lerp(image.color, c, 0.2f);
            yield return null;
        }
        medal.localScale = Vector3.one;
        c.a = 1;
        image.color = c;
    }

    private IEnumerator PrepareMedal(int totalStar){
        SFX sfx = SFX.star1;
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < totalStar; i++) {
            SoundManager.Instance.PlaySFX(sfx, 1f);
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(MedalPop(i));
            // Steps to the next SFX value, so the star sounds must follow star1 consecutively in
            // the enum.
            sfx++;
            float timer = 0.3f;
            while (timer > 0) {
                // Stops further medals once NextLevel or Retry has been pressed.
                if (press) {
                    yield break;
                }
                timer -= Time.deltaTime;
                yield return null;
            }
        }
    }

    // Start is called before the first frame update
    void Start() {
    }

    public void Deactive() {
        BackButton.Instance.canPress = true;
        gameObject.active = false;
    }

    public void Active() {
        BackButton.Instance.canPress = false;
        gameObject.active = true;
    }

    public void Back() {
        GetComponent<Animator>().SetTrigger("Close");
    }

    public void Close() {
        Back();
        Debug.Log("BACK");
    }

    public void OnBack() {
        NextLevel();
    }
}
