namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video Capture Mode. This is an iOS only convenience wrapper, so any other platform
    /// will return -1.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// Unsupported platform.
        Unknown = -1,
        /// Video capture has been made to file.
        File = 0,
        /// Video capture has been made to live streaming.
        Stream = 1
    }
}
