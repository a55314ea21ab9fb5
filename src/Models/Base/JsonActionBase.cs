using MovieMaker.Communication;
using MovieMaker.Models.Interfaces;

namespace MovieMaker.Models.Base
{
    public class JsonActionBase : IAction
    {
        /// <summary>
        /// Content stays null for commands without a payload, such as BulkCommand.
        /// </summary>
        public JsonActionBase(MovieCommand command, object content = null)
        {
            Command = command;
            Content = content;
        }

        public MovieCommand Command { get; }

        public object Content { get; }
    }
}
