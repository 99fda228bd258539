namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span types.
    /// </summary>
    public enum LeaderboardTimeSpan {
        /// <summary>
        /// Load scores for the current day.
        /// </summary>
        Daily = 1,
        
        /// <summary>
        /// Load scores for the current Week.
        /// </summary>
        Weekly = 2,
        
        /// <summary>
        /// Load scores for all time.
        /// </summary>
        AllTime = 3,
    }
}
