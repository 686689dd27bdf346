namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Values start at 1, so a default of 0 is neither visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// An event hidden from the UI.
        Hidden = 1,

        /// An event shown in the UI.
        Revealed = 2
    }
}
