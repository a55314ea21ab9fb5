namespace MovieMaker.Models.Model
{
    /// <summary>
    /// A call to the preview player: Path names the call ("Preview.Play", ...), Data carries its argument.
    /// </summary>
    public class RequestEntity
    {
        public string Path { get; set; }

        public object Data { get; set; }
    }
}
