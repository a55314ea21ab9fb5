namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Stops the player and goes back to the first frame.
    /// </summary>
    public class StopRequestEntity : PlayerEntityBase
    {
    }
}
