using System.Collections.Generic;
using System.Linq;

namespace MovieMaker.Models.JsonModels
{
    /// <summary>
    /// A clip of a track. In and Out are inclusive frame numbers of the source; Index is the clip's place on
    /// its track; Resource is the file, or "speed:file" for a clip played at another speed.
    /// </summary>
    public class AddClipContent
    {
        public string ID { get; set; }

        public string TrackID { get; set; }

        public string In { get; set; }

        public string Out { get; set; }

        public int Index { get; set; }

        public string MltService { get; set; }

        public string Resource { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public ClipRawModel RawModel { get; set; }

        public List<AddFilterContent> EffectIds { get; set; } = new List<AddFilterContent>();

        /// <summary>
        /// A copy that shares nothing that can change: its material and its filters, with their properties,
        /// are copies too.
        /// </summary>
        public AddClipContent DeepCopyClipContent()
        {
            var copy = (AddClipContent)MemberwiseClone();
            copy.RawModel = RawModel == null ? null : new ClipRawModel { PreviewPath = RawModel.PreviewPath };
            copy.EffectIds = EffectIds.Select(it => it.DeepCopy()).ToList();
            return copy;
        }
    }
}
