namespace MovieMaker.Models.Model.EnumType
{
    /// <summary>
    /// Status of the preview player. Stopped comes first, so a player that reported nothing yet is not
    /// taken for playing.
    /// </summary>
    public enum PlayStatus
    {
        Stopped,
        Playing,
        Finished
    }
}
