namespace GooglePlayGames.BasicApi
{
    /// Enumeration representing the supported gravity values for popup placement
    /// on iOS.  This is a copy of the Gravity enumeration, since we can't get to the android
    /// version on iOS/Desktop.
    public enum Gravity
    {
        /// Popups are anchored to the top of the screen.
        TOP = 48,

        /// Popups are anchored to the bottom of the screen.
        BOTTOM = 80,

        /// Popups are anchored to the left of the screen.
        LEFT = 3,

        /// Popups are anchored to the right of the screen.
        RIGHT = 5,

        /// Popups are horizontally centered on the screen.
        CENTER_HORIZONTAL = 1
    }
}
