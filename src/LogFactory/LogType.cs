namespace MovieMaker.LogFactory
{
    public enum LogType
    {
        /// <summary>
        /// The name is written into each entry, so INFO and INF appear as different types.
        /// </summary>
        INFO,
        INF,
        ERR
    }
}
