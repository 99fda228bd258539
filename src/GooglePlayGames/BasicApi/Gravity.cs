namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Enumeration real estate positioning.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// These values match Android Gravity constants, e.g. TOP | CENTER_HORIZONTAL is 49.
        /// </summary>
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1
    }
}
