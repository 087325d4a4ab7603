/// <summary>
/// Choice between picking segments in turn or at random.
/// </summary>
public enum SegmentSelectionMode
{
    RoundRobin,
    Random
}
