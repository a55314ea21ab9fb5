using MovieMaker.Communication;

namespace MovieMaker.Models.Interfaces
{
    /// <summary>
    /// One action of a command to the core module: what to do and its content.
    /// </summary>
    public interface IAction
    {
        MovieCommand Command { get; }

        object Content { get; }
    }
}
