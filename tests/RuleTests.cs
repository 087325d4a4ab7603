/*
 * Checks the rules under the features. It sets a level map's counters by hand and calls
 * CalculateMedal directly, and it covers the mode 2 filters on type and mass, chapter medal sums,
 * the end of the level list, the ad reward, sound clip lookup, closing a popup and retries that
 * show the hint. Like the feature tests, each one starts from the fresh scene and cleared prefs
 * that GameTest provides.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the features rest on.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Level 1 allows one slice: 1 slice gives 3 medals, 2 slices give 2, and 9 slices give 3 − 2 =
    /// 1, since at most two medals are lost. Level 3 loses a medal with a single slice (3 − 1 = 2).
    /// An unfinished level gets 0.
    /// </summary>
    [Theory]
    [InlineData(1, 1, true, 3)]
    [InlineData(1, 2, true, 2)]
    [InlineData(1, 9, true, 1)]
    [InlineData(1, 0, false, 0)]
    [InlineData(3, 1, true, 2)]
    [InlineData(3, 0, false, 0)]
    public void Medals_LoseOneASliceOverTheAllowance_AtMostTwo_NoneWhenUnfinished(int level, int slices, bool finished, int medals)
    {
        Play("send LevelButton(Clone)#" + level + " Select");
        LevelMap map = GameController.Instance.levelGenerator.selectedLevelMap;
        // Level 1 has a Mode1 map; any other level here is cast to Mode3, which fits level 3.
        // Being one star or star box short of the total counts as unfinished.
        if (map is LevelMap_Mode1 mode1)
        {
            mode1.currentTotalSlice = slices;
            mode1.currentTotalStar = finished ? mode1.totalStar : mode1.totalStar - 1;
        }
        else
        {
            LevelMap_Mode3 mode3 = (LevelMap_Mode3)map;
            mode3.currentTotalSlice = slices;
            mode3.currentTotalStarBox = finished ? mode3.totalStarBox : mode3.totalStarBox - 1;
        }
        // CalculateMedal writes the same count to the saved prefs and to totalEarnedStar.
        map.CalculateMedal();
        Assert.Equal(medals, PrefInfo.GetTotalStarForLevel(level));
        Assert.Equal(medals, map.totalEarnedStar);
    }

    [Fact]
    public void Mode2_OtherBlockTypesAndTooLittleMassDoNotFinish()
    {
        // Another block type leaving the view does not finish a mode 2 level.
        Play("send LevelButton(Clone)#2 Select; send NormalBlock OnBecameInvisible");
        Assert.False(Find("ResultPanel").activeSelf);

        // A block of mass 1.9 counts only 1 of the 2 needed, so the level stays open.
        Find("Block").GetComponent<Rigidbody2D>().mass = 1.9f;
        Assert.Contains("Requirement: 1/2", Play("send Block OnBecameInvisible; show"));
        Assert.False(Find("ResultPanel").activeSelf);
    }

    [Fact]
    public void ChapterMedals_SumTheirLevels_TheLastChapterOutOfTwelve()
    {
        // Levels 24 and 25 fall in different chapters, so the first chapter shows 3/72 and the
        // second 2/72. Levels 97 and 100 share the last chapter: 1 + 3 = 4.
        PrefInfo.SetTotalStarForLevel(24, 3);
        PrefInfo.SetTotalStarForLevel(25, 2);
        PrefInfo.SetTotalStarForLevel(97, 1);
        PrefInfo.SetTotalStarForLevel(100, 3);
        // The menu is rebuilt so that it reads the medals just saved.
        Controller.Instance.PrepareMenu();
        string shown = Play("show");
        Assert.Contains("Medals: 3/72\nLevelButton(Clone): 1\n", shown);
        Assert.Contains("Medals: 2/72", shown);
        Assert.Contains("Medals: 4/12", shown);
    }

    [Fact]
    public void LastLevel_HasNoNextAndLeadsBackToTheMenu()
    {
        Data data = Find("Menu").GetComponent<Data>();
        // Data.Get returns null past the last level, and the last level has no next.
        Assert.Null(data.Get(Controller.totalLevel + 1));
        Assert.Null(data.Get(Controller.totalLevel).next);

        Play("send LevelButton(Clone)#100 Select; send Star OnTriggerEnter2D Block; send ResultPanel NextLevel; wait 0.5");
        Assert.True(Find("Menu").activeSelf);
        Assert.False(Find("Game").activeSelf);
        Assert.False(Find("ResultPanel").activeSelf);
    }

    [Fact]
    public void ResultPanel_AnAdGivesThreeMedals_RetryReplaysTheLevel()
    {
        // Three slices against an allowance of one lose the maximum two medals, leaving 1, so the
        // ad button for extra medals is offered.
        Play("send LevelButton(Clone)#1 Select; send Block Slice; send Block Slice; send Block Slice; send Star OnTriggerEnter2D Block; wait 1");
        Assert.Equal(1, PrefInfo.GetTotalStarForLevel(1));
        Assert.True(Find("WatchAdButton").activeSelf);

        Assert.Contains("ads: show rewardedVideo", Play("send ResultPanel WatchAd3Star; wait 1"));
        Assert.Equal(3, PrefInfo.GetTotalStarForLevel(1));
        Assert.False(Find("WatchAdButton").activeSelf);

        // Retry resets the slice count and brings the star back.
        Assert.Contains("Slices: 0/1", Play("send ResultPanel Retry; wait 0.5; show"));
        Assert.False(Find("ResultPanel").activeSelf);
        Assert.True(Find("Star").activeSelf);
    }

    [Fact]
    public void SoundPrefab_TheLastClipOfANameWins_NoneWhenMissing()
    {
        SoundPrefab sounds = ScriptableObject.CreateInstance<SoundPrefab>();
        AudioClip first = AudioClip.Create("a", 1, 1, 44100, false);
        AudioClip last = AudioClip.Create("b", 1, 1, 44100, false);
        sounds.clips = new List<Sound> {
            new Sound { name = SFX.star, clip = first },
            new Sound { name = SFX.star, clip = last } };
        // Two clips under one name: GetClip returns the later one, and null for a name with no
        // clip.
        Assert.Same(last, sounds.GetClip(SFX.star));
        Assert.Null(sounds.GetClip(SFX.hint));
    }

    [Fact]
    public void ClosingAPopupByItsButton_LeavesTheBackKeyNothingToClose()
    {
        string printed = Play("send Settings Active; send Settings Close; back; wait 0.5");
        // Only one close sound means the back key found no open popup to close.
        Assert.Equal(1, Count(printed, "sound: popUpClose"));
        Assert.False(Find("Settings").activeSelf);
    }

    [Fact]
    public void Retries_ShowTheHintByItselfWithoutSpendingOne()
    {
        Play("send LevelButton(Clone)#1 Select");
        // With countHint set to 2, the first retry leaves the hint hidden and the second shows it.
        // The count of 3 is not spent, and the level is marked as having had its hint.
        GameController.Instance.countHint = 2;
        Play("send Game Retry");
        Assert.False(Find("Hint").activeInHierarchy);

        Play("send Game Retry");
        Assert.True(Find("Hint").activeInHierarchy);
        Assert.Equal(3, PrefInfo.GetTotalHint());
        Assert.True(PrefInfo.IsHintUsedForThisLevel(1));
    }
}
