using System;
using MovieMaker.Models.Model;
using MovieMaker.Models.Model.EnumType;

namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Registers the status and progress listeners of one Source with the player.
    /// </summary>
    public class AddPreviewEvent : PlayerEntityBase
    {
        public string Source { get; set; }

        public Action<PlayStatus> StatusChange { get; set; }

        public Action<PlayProgressInfo> ProgressChanged { get; set; }
    }
}
