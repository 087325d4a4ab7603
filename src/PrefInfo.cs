/*
 * Each getter reads one PlayerPrefs key and gives a default when the key is missing, and each
 * setter writes that key back. Per-level keys append the level number, as in Star_12 or Hint_12.
 * GetTotalStarForChapter sums those per-level star keys over one chapter.
 */
using UnityEngine;

/// <summary>
/// Progress kept in PlayerPrefs. A new player starts with 3 hints and 3 skips.
/// </summary>
public static class PrefInfo
{
    public static int GetSelectedLevel() {
        // The default is level 1 when nothing has been saved.
        return PlayerPrefs.GetInt("SelectedLevel", 1);
    }

    public static void SetSelectedLevel(int level) {
        PlayerPrefs.SetInt("SelectedLevel", level);
    }

    public static int GetTotalHint() {
        return PlayerPrefs.GetInt("TotalHint", 3);
    }

    public static void SetTotalHint(int totalHint) {
        PlayerPrefs.SetInt("TotalHint", totalHint);
    }

    public static int GetTotalSkip() {
        return PlayerPrefs.GetInt("TotalSkip", 3);
    }

    public static void SetTotalSkip(int totalSkip) {
        PlayerPrefs.SetInt("TotalSkip", totalSkip);
    }

    public static bool IsHintUsedForThisLevel(int level) {
        // Only a stored value of 1 counts as used.
        return PlayerPrefs.GetInt("Hint_" + level, 0) == 1;
    }

    public static void SetLevelHint(int level) {
        PlayerPrefs.SetInt("Hint_" + level, 1);
    }

    public static int GetTotalStarForLevel(int level) {
        return PlayerPrefs.GetInt("Star_" + level, 0);
    }

    public static void SetTotalStarForLevel(int level, int totalStar) {
        PlayerPrefs.SetInt("Star_" + level, totalStar);
    }

    /// <summary>
    /// Sums the medals of a 1-based chapter's levels; the last chapter holds only the levels left.
    /// </summary>
    public static int GetTotalStarForChapter(int chapter) {
        int total = 0;
        // With chapters of N levels, chapter 2 covers levels N+1 to 2N.
        int first = (chapter - 1) * Controller.totalLevelPerChapter + 1;
        int last = chapter * Controller.totalLevelPerChapter;
        // When the last chapter is short, the range is cut at totalLevel. A chapter that starts
        // past totalLevel has first > last and sums to 0.
        if (last > Controller.totalLevel)
            last = Controller.totalLevel;
        for (int level = first; level <= last; level++) {
            total += GetTotalStarForLevel(level);
        }
        return total;
    }
}
