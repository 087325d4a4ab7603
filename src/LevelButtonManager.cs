/*
 * Builds the level-select screen once and refreshes it for each data set. The first SetUp lays out
 * a chapter header per chapter and a four-column grid of level buttons beneath it, chaining each
 * button to the next. Every later SetUp cleans all buttons and headers, then fills and activates
 * one button per level in the data, tinted with its chapter's theme colour. Selecting a button
 * records its level and starts the game with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelButtonManager : MonoBehaviour, ICleanable, IOnButtonSelected
{
    [SerializeField]
    private GameObject levelButtonPrefab;

    [SerializeField]
    private GameObject chapterPrefab;

    [SerializeField]
    private List<LevelButton> buttons;

    [SerializeField]
    private List<ChapterInfo> chapters;

    [SerializeField]
    private Transform holder;

    [SerializeField]
    private Data data;

    [SerializeField]
    private LevelData lastSelectedLevel;

    /// <summary>
    /// Guards InitButtons so the prefabs are instantiated only on the first SetUp.
    /// </summary>
    private bool isInit = false;

    void Start()
    {

    }

    private void InitButtons(int count)
    {
        if (isInit)
            return;
        isInit = true;

        // Columns start at x = -4.4 and step by 60. Each chapter header takes 45 downward, each
        // row 60, and each chapter ends with another 60 gap.
        float x = -4.4f;
        float y = 0;
        int totalChapter = Controller.totalChapter;
        int column = 4;
        int totalLevelPerChapter = Controller.totalLevelPerChapter;
        // Integer division, e.g. 20 levels per chapter over 4 columns gives 5 rows.
        int rows = totalLevelPerChapter / column;

        RectTransform holderRect = holder.GetComponent<RectTransform>();
        int currentLevelCount = 0;
        for (int i = 0; i < totalChapter; i++)
        {
            GameObject obj = Instantiate(chapterPrefab, holder);
            x = 0;
            Transform trans = obj.transform;
            trans.localPosition = new Vector3(x, y);

            ChapterInfo chapter = obj.GetComponent<ChapterInfo>();
            chapter.SetUp(i + 1, Controller.Instance.themeMaterials[i].color);
            chapters.Add(chapter);

            y -= 45;
            for (int row = 0; row < rows; row++)
            {
                x = -4.4f;
                for (int col = 0; col < column; col++)
                {
                    GameObject objL = Instantiate(levelButtonPrefab, holder);
                    Transform transL = objL.transform;
                    transL.localPosition = new Vector3(x, y);

                    LevelButton levelButton = objL.GetComponent<LevelButton>();
                    // Gives the previous button a reference to this one, so the buttons form a
                    // chain in level order.
                    if (buttons.Count > 0)
                        buttons[buttons.Count - 1].next = levelButton;
                    buttons.Add(levelButton);
                    levelButton.Deactive();
                    x += 60;

                    // The check repeats after the column, row and chapter loops so that reaching
                    // the total level count exits all three.
                    if (buttons.Count >= Controller.totalLevel)
                        break;
                }
                if (buttons.Count >= Controller.totalLevel)
                    break;

                y -= 60;
            }
            y -= 60;
            

            if (buttons.Count >= Controller.totalLevel)
                break;
        }
        // The holder's height follows the final y offset plus a 50 margin, so the scroll area
        // covers every row.
        holderRect.sizeDelta = new Vector2(170, Mathf.Abs(y) + 50);
    }

    public void SetUp(Data data)
    {
        // Must run before Clean and the fill loop, since those index into buttons.
        InitButtons(data.Count());
        Clean();
        this.data = data;

        int count = data.Count();
        int chapterIndex = 0;
        for (int i = 0; i < count; i++)
        {
            LevelButton btn = buttons[i];
            int level = i + 1;
            // Maps a 1-based level to its chapter, e.g. level 21 with 20 per chapter gives
            // (21-1)/20 = 1.
            chapterIndex = (level - 1) / Controller.totalLevelPerChapter;
            btn.SetUp(data.Get(level), this, Controller.Instance.themeMaterials[chapterIndex].color);
            btn.Active();
        }
    }

    public void Clean()
    {
        var l = buttons.Count;
        for (int i = 0; i < l; i++)
        {
            buttons[i].Clean();
        }

        l = chapters.Count;
        for (int i = 0; i < l; i++)
        {
            chapters[i].Clean();
        }
    }

    public void OnSelected(IButtonSelectListenner obj)
    {
        // The cast relies on every selection coming from a LevelButton.
        LevelButton button = (LevelButton)obj;
        lastSelectedLevel = button.levelData;

        Controller.Instance.ActiveGame(lastSelectedLevel);
    }
}
