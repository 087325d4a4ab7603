/*
 * Finds each LevelMap under mapHolder on first use, giving each a chapter theme and a numbered
 * name. SetUp deactivates the previously shown map, activates the one for the requested level and
 * registers itself as that map's finish listener. It then relays the finish notification to the
 * caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour, ICleanable, IOnLevelFinished
{
    [SerializeField]
    private List<LevelMap> levelMaps;

    [SerializeField]
    private Transform mapHolder;

    public LevelMap selectedLevelMap;

    IOnLevelFinished listenner;

    bool isInit = false;

    void Start()
    {
    }

    void Init()
    {
        if (isInit)
            return;

        isInit = true;
        levelMaps = new List<LevelMap>();
        for (int i = 0; i < mapHolder.childCount; i++)
        {
            LevelMap lm = mapHolder.GetChild(i).GetComponent<LevelMap>();
            // For example, child 25 with 20 levels per chapter gets theme 1.
            lm.themeId = i / Controller.totalLevelPerChapter;
            lm.gameObject.name = "Level" + ( i + 1);
            levelMaps.Add(lm);
        }
    }

    public void SetUp(IOnLevelFinished listenner, LevelData levelData)
    {
        Init();
        Clean();
        this.listenner = listenner;

        // Levels are 1-based while the list is indexed from 0.
        selectedLevelMap = levelMaps[levelData.level - 1];
        selectedLevelMap.SetUp(levelData, this);
        selectedLevelMap.Active();
    }

    public void Clean()
    {
        if (selectedLevelMap != null)
            selectedLevelMap.Deactive();
    }

    public void OnFinished(LevelMap levelMap, int totalStar = 0)
    {
        // Forwards to whichever listener the latest SetUp stored.
        listenner.OnFinished(levelMap, totalStar);
    }
}
