/*
 * Raises PropertyChanged notifications for derived classes, with a switch that silences them until
 * re-enabled.
 */
using System.ComponentModel;

namespace Quavivel.AlphabetMatch.Model
{
    public class BasePropertyChanged : INotifyPropertyChanged
    {
        private bool propertyChangedEnabled = true;
        public event PropertyChangedEventHandler PropertyChanged;

        public void DisablePropertyChangedEvent() => propertyChangedEnabled = false;
        public void EnablePropertyChangedEvent() => propertyChangedEnabled = true;

        protected void NotifyPropertyChanged(string propertyNameChanged)
        {
            // Nothing is raised when no handler is attached or while disabled, and silenced
            // changes are not replayed after re-enabling.
            if (PropertyChanged != null && propertyChangedEnabled)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyNameChanged));
        }
    }
}
