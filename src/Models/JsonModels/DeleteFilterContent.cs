namespace MovieMaker.Models.JsonModels
{
    /// <summary>
    /// Removes the filter FilterID from the clip at Index on TrackID.
    /// </summary>
    public class DeleteFilterContent
    {
        public string FilterID { get; set; }

        public string TrackID { get; set; }

        public int Index { get; set; }
    }
}
