namespace MovieMaker.Models.Model
{
    /// <summary>
    /// A progress report of the preview player. TotalFrameNo is the last frame index; Source is the tag of
    /// the request that caused the report (a seek), or the player's own for playback.
    /// </summary>
    public class PlayProgressInfo
    {
        public int CurrentFrameNo { get; set; }

        public int TotalFrameNo { get; set; }

        public string CurrentTimeStr { get; set; }

        public string TotalTimeStr { get; set; }

        public string Source { get; set; }
    }
}
