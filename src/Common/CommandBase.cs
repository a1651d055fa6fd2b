/*
 * Adapts two assignable delegates to ICommand: with no predicate set, CanExecute reports false,
 * and with no action set, Execute does nothing.
 */
using System;
using System.Windows.Input;

namespace DordaTia.CodeAssistant.Common
{
    public class CommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return this.DoCanExecute?.Invoke(parameter) ?? false;
        }

        public void Execute(object parameter)
        {
            this.DoExecute?.Invoke(parameter);
        }

        public Action<object> DoExecute { get; set; }

        public Func<object, bool> DoCanExecute { get; set; }
    }
}
