namespace MovieMaker.Common.Utls
{
    public static class FrameUtil
    {
        /// <summary>
        /// Frames per second of the editor's timeline.
        /// </summary>
        public const int FrameRate = 25;

        /// <summary>
        /// The time of a frame number as "hh:mm:ss:ff", ff being the frame within its second.
        /// </summary>
        public static string ConvertToFrameString(int frame)
        {
            int seconds = frame / FrameRate;
            return $"{seconds / 3600:00}:{seconds / 60 % 60:00}:{seconds % 60:00}:{frame % FrameRate:00}";
        }
    }
}
