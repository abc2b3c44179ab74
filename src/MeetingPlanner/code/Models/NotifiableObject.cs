/*
 * Base class whose setters call NotifyPropertyChanged to refresh bindings.
 */
namespace MeetingPlanner.Models
{
    using System.ComponentModel;

    public class NotifiableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the event avoids a null call if the last handler is removed after the check.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
