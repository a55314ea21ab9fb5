using System.Collections.Generic;

namespace MovieMaker.Models.JsonModels
{
    /// <summary>
    /// A filter of a clip, addressed by the clip's TrackID and Index. In and Out are frame numbers; Property
    /// holds the filter's settings (for a crop: left, top, right, bottom in percent).
    /// </summary>
    public class AddFilterContent
    {
        public string ID { get; set; }

        public string Title { get; set; }

        public int Index { get; set; }

        public string TrackID { get; set; }

        public string ClipID { get; set; }

        public string ParentID { get; set; }

        public string In { get; set; }

        public string Out { get; set; }

        public double BeginTime { get; set; }

        public double EndTime { get; set; }

        public double InsertSeconds { get; set; }

        public int OperationFlag { get; set; }

        public int TrackIndex { get; set; }

        public string FilterType { get; set; }

        public string Tag { get; set; }

        public object RawModel { get; set; }

        public Dictionary<object, object> Property { get; set; }

        internal AddFilterContent DeepCopy()
        {
            var copy = (AddFilterContent)MemberwiseClone();
            copy.Property = Property == null ? null : new Dictionary<object, object>(Property);
            return copy;
        }
    }
}
