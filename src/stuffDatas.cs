/// <summary>
/// Shared enums name reward kinds, block colours and sound effects.
/// </summary>
public enum RewardType {
    Hint = 0,
    Skip = 1,
    Star = 2
}
public enum BlockType {
    /// <summary>
    /// None means no colour; the coloured values start at 1.
    /// </summary>
    None,
    Blue,
    Purple,
    Red,
    Orange,
    Yellow,
    Green,
    Cyan
}
public enum SFX {
    clickSFX,
    theme,
    backhome,
    hint,
    nextLevel,
    openGame,
    restart,

    slice,
    star1,
    star2,
    star3,
    start,
    notUnlocked,
    star,
    popUpClose,
    popUpOpen,
    starBoxPop
}
