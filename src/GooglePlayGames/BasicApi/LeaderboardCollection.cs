using System;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection types.
    /// NOTE: This is not the same as "TimeSpan" on the leaderboard.
    /// </summary>
    public enum LeaderboardCollection {
        /// <summary>
        /// Scores submitted by plays around the world.
        /// </summary>
        Public = 1,
        
        /// <summary>
        /// Scores submitted by friends of the player.
        /// </summary>
        Social = 2,
    }
}
