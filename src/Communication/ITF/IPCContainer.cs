using System.Collections.Generic;
using MovieMaker.Models.Interfaces;

namespace MovieMaker.Communication.ITF
{
    /// <summary>
    /// The channel to the editor's other processes. A command is the list of actions it carries, run in
    /// order; waitResult asks Send to wait for the answer.
    /// </summary>
    public interface IPCContainer
    {
        List<IAction> BuildCommand(MovieCommand command, object param, bool waitResult);

        List<IAction> BuildMultActionCommand(List<IAction> actions, bool waitResult);

        /// <summary>
        /// Sends the command to the process at port and answers its result (true when it succeeded).
        /// </summary>
        object Send(EPort port, List<IAction> command, int timeout);
    }
}
