/*
 * Base for bindable view models: DoNotify raises PropertyChanged for a given name and does nothing
 * when there are no subscribers.
 */
using System.ComponentModel;

namespace DordaTia.CodeAssistant.Common
{
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void DoNotify(string propName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }
    }
}
