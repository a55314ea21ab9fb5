namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// The new view size of the player.
    /// </summary>
    public class PreviewResizeRequestEntity : PlayerEntityBase
    {
        public int Width { get; set; }

        public int Height { get; set; }
    }
}
