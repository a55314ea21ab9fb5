namespace MovieMaker.Models.Interfaces
{
    /// <summary>
    /// An item of the editor's timeline; for a clip, ContentData is its AddClipContent.
    /// </summary>
    public interface ITimeLineItem
    {
        object ContentData { get; }
    }
}
