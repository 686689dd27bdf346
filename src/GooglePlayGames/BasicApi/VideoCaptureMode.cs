namespace GooglePlayGames.BasicApi
{
    
    /// <summary>
    /// Known modes use 0 and 1; Unknown is -1.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// Specifies that the video was saved to a file.
        File = 0,

        /// Specifies that the video was streamed to youtube.
        Stream = 1,

        /// Specifies we're unable to determine the status, or
        /// its status is not a status we recognize
        Unknown = -1
    }
}
