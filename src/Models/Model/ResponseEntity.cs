namespace MovieMaker.Models.Model
{
    /// <summary>
    /// The preview player's answer: Code 1 is success, anything else a failure; Data carries the result.
    /// </summary>
    public class ResponseEntity
    {
        public int Code { get; set; }

        public object Data { get; set; }
    }
}
