namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Prepares the player for the given view size at Position; AutoPlay starts playing at once.
    /// </summary>
    public class PrePlayEntity : PlayerEntityBase
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public int Position { get; set; }

        public bool AutoPlay { get; set; }
    }
}
