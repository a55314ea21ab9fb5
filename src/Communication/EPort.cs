namespace MovieMaker.Communication
{
    /// <summary>
    /// The ports of the editor's processes.
    /// </summary>
    public enum EPort
    {
        CoreModule = 9091
    }
}
