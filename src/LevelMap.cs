/*
 * Base of the three level modes. SetUp resets the stars, star boxes and blocks under the map, then
 * hands off to the subclass through OnClean and SetRequirement. The abstract members carry the
 * rules of each mode. Finish reports totalEarnedStar to the listener given in SetUp.
 */
using UnityEngine;

public abstract class LevelMap : MonoBehaviour
{
    public LevelData levelData;
    public int themeId;
    public int totalEarnedStar;

    public Hint hint;

    private IOnLevelFinished listenner;

    /// <summary>
    /// Puts the map back to its start: stars, star boxes and blocks reset, hint hidden.
    /// </summary>
    public void SetUp(LevelData levelData, IOnLevelFinished listenner) {
        this.levelData = levelData;
        this.listenner = listenner;
        // The star count starts at 0 on each SetUp, retries included.
        totalEarnedStar = 0;

        // themeId indexes Controller's theme materials, so it must be below that array's length.
        Color color = Controller.Instance.themeMaterials[themeId].color;
        // Passing true also reaches inactive children, so stars hidden in an earlier try are reset
        // too.
        foreach (Star star in GetComponentsInChildren<Star>(true)) {
            star.Clean();
            star.SetColor(color);
        }
        foreach (StarBox starBox in GetComponentsInChildren<StarBox>(true)) {
            starBox.SetUp(this, color);
        }
        foreach (Block block in GetComponentsInChildren<Block>(true)) {
            block.Clean();
        }
        if (hint != null)
            hint.Deactive();

        // The subclass resets its own state only after the shared reset, and SetRequirement then
        // shows the fresh values.
        OnClean();
        SetRequirement();
    }

    public void Active() { gameObject.active = true; }
    public void Deactive() { gameObject.active = false; }

    /// <summary>
    /// Returns false when the map has no hint.
    /// </summary>
    public bool ShowHint() {
        if (hint == null)
            return false;
        hint.Active();
        return true;
    }

    public void Finish() {
        // Fails if called before SetUp, since the listener is set only there.
        listenner.OnFinished(this, totalEarnedStar);
    }

    public abstract void CalculateMedal();
    public abstract void Check();
    public abstract void DoSlice();
    public abstract void OnBlockDetroyed(Block block, float mass);
    public abstract void OnClean();
    public abstract void OnStarBoxDestroyed(StarBox starBox);
    public abstract void SetRequirement();
}
