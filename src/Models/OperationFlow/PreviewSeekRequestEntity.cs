namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Moves the player to Frame; the progress report carries Source back.
    /// </summary>
    public class PreviewSeekRequestEntity : PlayerEntityBase
    {
        public string Source { get; set; }

        public int Frame { get; set; }
    }
}
