using System;

namespace Common.Tools
{
    /// <summary>
    /// Runs actions on the thread the program chooses.
    /// </summary>
    public interface IExecutor
    {
        void Execute(Action action);
        void Execute(Action<object> action, object parameter);
    }
}
