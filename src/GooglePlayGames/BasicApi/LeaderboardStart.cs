namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start types
    /// </summary>
    public enum LeaderboardStart {
        /// <summary>
        /// Load the leaderboard with the top score on the first page.
        /// </summary>
        TopScores = 1,
        
        /// <summary>
        /// Load the leaderboard starting with scores near the player
        /// </summary>
        PlayerCentered = 2,
    }
}
