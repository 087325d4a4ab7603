/// <summary>
/// Three ways a line can handle overflowing: round, shrink or extend.
/// </summary>
public enum LineOverflowMode
{
    Round,
    Shrink,
    Extend
}
