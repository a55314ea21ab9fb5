namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Empties the preview of the player.
    /// </summary>
    public class ClearProjectEntity : PlayerEntityBase
    {
    }
}
