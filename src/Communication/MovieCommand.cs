namespace MovieMaker.Communication
{
    /// <summary>
    /// Commands to the core module. BulkCommand marks the point that UndoBulkCommand goes back to.
    /// </summary>
    public enum MovieCommand
    {
        SnapPic,
        BulkCommand,
        UndoBulkCommand,
        AddTrack,
        AddClip,
        AddFilter,
        RemoveFilter
    }
}
