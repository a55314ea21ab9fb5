namespace MovieMaker.Models.Model.EnumType
{
    /// <summary>
    /// Filter types; the name is the value of AddFilterContent.FilterType.
    /// </summary>
    public enum FilterType
    {
        crop
    }
}
