namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Removes the listeners that Source registered.
    /// </summary>
    public class RemovePreviewEvent : PlayerEntityBase
    {
        public string Source { get; set; }
    }
}
