/// <summary>
/// Six game modes for a level; LevelData defaults a level to Mode1.
/// </summary>
public enum Mode
{
    Mode1,
    Mode2,
    Mode3,
    Mode4,
    Mode5,
    Mode6
}
