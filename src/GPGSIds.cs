/// <summary>
/// Holds the constant identifier string of the top-levels leaderboard.
/// </summary>
public static class GPGSIds
{
   public const string leaderboard_top_levels = "YOUR_LEADERBOARD_ID";
}
