namespace GooglePlayGames.BasicApi
{

    public enum VideoCaptureOverlayState
    {

        /// Specifies that capture overlay is shown.
        Shown = 1,

        /// Specifies that capture is started.
        Started = 2,

        /// Specifies that capture is stopped.
        Stopped = 3,

        /// Specifies that capture overlay is dismissed.
        Dismissed = 4,

        /// <summary>
        /// Unknown is -1, outside the 1 to 4 range of known states.
        /// </summary>
        Unknown = -1
    }
}
