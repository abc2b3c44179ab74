// Stand-in for the Windows Phone platform (Microsoft.Phone and its toolkit): pages, frame, pickers, lifetime service and calendar.
namespace Microsoft.Phone.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Navigation;

    public class PhoneApplicationPage : FrameworkElement
    {
        public PhoneApplicationFrame NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> _backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationPage Content { get; private set; }

        /// <summary>
        /// Creates the page and raises Navigated before returning, while the Windows Phone frame
        /// navigates asynchronously after the call.
        /// </summary>
        public bool Navigate(Uri source)
        {
            var xaml = Application.ReadXaml(source);
            var pageType = xaml == null ? null : Application.FindType((string)xaml.Attribute(Application.XamlNamespace + "Class"));
            if (pageType == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }

            var page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
            if (Content != null)
            {
                _backStack.Push(Content);
            }

            Show(page);
            return true;
        }

        public void GoBack()
        {
            Show(_backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            var e = new NavigationEventArgs();
            if (Content != null)
            {
                Content.OnNavigatedFrom(e);
            }

            Content = page;
            page.NavigationService = this;
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }

    public class ListPicker : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }

        public object SelectedItem { get; set; }
    }

    public class TimePicker : FrameworkElement
    {
        public DateTime? Value { get; set; }
    }

    public static class TiltEffect
    {
        /// <summary>
        /// Empty body: no tilt is applied, unlike the toolkit.
        /// </summary>
        public static void SetIsTiltEnabled(FrameworkElement element, bool value)
        {
        }
    }
}

namespace Microsoft.Phone.Shell
{
    using System;

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>
        /// The Raise methods exist only in this stub; on the phone the platform raises these events
        /// itself.
        /// </summary>
        public void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        public void RaiseActivated()
        {
            Activated?.Invoke(this, new ActivatedEventArgs());
        }

        public void RaiseDeactivated()
        {
            Deactivated?.Invoke(this, new DeactivatedEventArgs());
        }

        public void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Phone.UserData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public enum AppointmentStatus
    {
        Free,
        Tentative,
        Busy,
        OutOfOffice
    }

    public class Appointment
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public AppointmentStatus Status { get; set; }
    }

    public class AppointmentsSearchEventArgs : EventArgs
    {
        public IEnumerable<Appointment> Results { get; internal set; }
    }

    public class Appointments
    {
        public static readonly List<Appointment> Stored = new List<Appointment>();

        public event EventHandler<AppointmentsSearchEventArgs> SearchCompleted;

        /// <summary>
        /// Results arrive through SearchCompleted before this returns, and the state argument is
        /// dropped. The platform instead searches the phone's calendars asynchronously and hands
        /// the state back in the event arguments.
        /// </summary>
        public void SearchAsync(DateTime startTimeInclusive, DateTime endTimeInclusive, int maximumItems, object state)
        {
            var results = Stored.Where(appointment => appointment.StartTime < endTimeInclusive && appointment.EndTime > startTimeInclusive)
                .OrderBy(appointment => appointment.StartTime).Take(maximumItems).ToList();
            SearchCompleted?.Invoke(this, new AppointmentsSearchEventArgs { Results = results });
        }
    }
}
