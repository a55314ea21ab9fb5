using MovieMaker.Models.Model.EnumType;

namespace MovieMaker.Models.JsonModels
{
    public class AddTrackContent
    {
        /// <summary>
        /// All three values are fixed here, since the properties have no setters.
        /// </summary>
        public AddTrackContent(TrackType type, string id, bool isMainTrack)
        {
            Type = type;
            ID = id;
            IsMainTrack = isMainTrack;
        }

        public TrackType Type { get; }

        public string ID { get; }

        public bool IsMainTrack { get; }
    }
}
