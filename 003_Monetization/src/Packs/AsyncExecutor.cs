using System;
using System.Windows;
using Common.Tools;

namespace Monetization.Packs
{
    public class AsyncExecutor : IExecutor
    {
        public void Execute(Action action)
        {
            Action delAction = () =>
            {
                Application.Current.Dispatcher.Invoke(action);
            };
            // This returns at once, and a pool thread then blocks on Dispatcher.Invoke. Runs may
            // execute out of call order. EndInvoke rethrows, on the pool thread, an exception that
            // the dispatcher's handlers leave unhandled.
            delAction.BeginInvoke(delAction.EndInvoke, null);
        }

        public void Execute(Action<Object> action, object parameter)
        {
            Action<object> delAction = (p) =>
            {
                Application.Current.Dispatcher.Invoke(action, p);
            };
            delAction.BeginInvoke(parameter, delAction.EndInvoke, null);
        }
    }
}
