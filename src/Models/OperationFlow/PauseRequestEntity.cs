namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Pauses the player; NotifyStatus asks for the status report.
    /// </summary>
    public class PauseRequestEntity : PlayerEntityBase
    {
        public bool NotifyStatus { get; set; }
    }
}
