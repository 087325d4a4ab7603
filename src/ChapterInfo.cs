/*
 * Fills one chapter entry with its name, a stars-earned over stars-possible count, and a tint on
 * the name, count and medal icon. SetUp stores the chapter number that Clean later uses to refresh
 * only the count, so SetUp must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterInfo : MonoBehaviour, ICleanable
{
    [SerializeField] private Text chapterName;
    [SerializeField] private Text medalText;

    private int chapter;

    private void Start() {
    }
    
    public void SetUp(int chapter, Color color) {
        this.chapter = chapter;
        chapterName.text = "CHAPTER " + chapter;
        medalText.text = PrefInfo.GetTotalStarForChapter(chapter) + "/" + (Controller.totalLevelPerChapter * 3);

        // The final chapter holds whatever levels remain: with the defaults, 100*3 - 4*24*3 = 12
        // possible stars, against 72 for every other chapter.
        if (chapter == Controller.totalChapter) {
            medalText.text = PrefInfo.GetTotalStarForChapter(chapter) + "/" +
                             (Controller.totalLevel * 3
                              - (Controller.totalChapter - 1) * Controller.totalLevelPerChapter * 3);
        }

        chapterName.color = color;
        medalText.color = color;
        medalText.transform.GetChild(0).GetComponent<Image>().color = color;
    }

    public void Clean() {
        medalText.text = PrefInfo.GetTotalStarForChapter(chapter) + "/" + (Controller.totalLevelPerChapter * 3);

        if (chapter == Controller.totalChapter) {
            medalText.text = PrefInfo.GetTotalStarForChapter(chapter) + "/" +
                             (Controller.totalLevel * 3
                              - (Controller.totalChapter - 1) * Controller.totalLevelPerChapter * 3);
        }
    }
}
