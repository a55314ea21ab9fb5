namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// A preview request addressed to one player, by the id that "Preview.Create" returned.
    /// </summary>
    public class PlayerEntityBase
    {
        public string PlayerId { get; set; }
    }
}
