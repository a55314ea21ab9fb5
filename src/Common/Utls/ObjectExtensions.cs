namespace MovieMaker.Common.Utls
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// True for true or a text that reads "true"; false for anything else, null included.
        /// </summary>
        public static bool ToBoolean(this object value)
        {
            return value is bool flag ? flag : bool.TryParse(value?.ToString(), out var parsed) && parsed;
        }
    }
}
