using System;
using System.Windows.Input;

namespace MovieMaker.Models.Base
{
    /// <summary>
    /// A command that runs the given action with its parameter; it can always execute.
    /// </summary>
    public class CommandBase : ICommand
    {
        private readonly Action<object> _Execute;

        public CommandBase(Action<object> execute)
        {
            _Execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _Execute(parameter);
        }
    }
}
