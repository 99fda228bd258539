namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video Capture Overlay State. This is an iOS only convenience wrapper, so any other platform
    /// will return -1.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// Unsupported platform.
        Unknown = -1,
        /// Recording capture overlay state.
        Shown = 1,
        /// Capture overlay is about to start.
        Started = 2,
        /// Capture overlay is about to finish.
        Stopped = 3,
        /// Capture overlay has finished.
        Dismissed = 4
    }
}
