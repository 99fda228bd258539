using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Delegate for reporting progress on an incremental achievement.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
