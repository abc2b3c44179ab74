#pragma warning disable 1591

namespace MeetingPlanner.Pages {
    
    
    /// <summary>
    /// SettingsPage
    /// </summary>
    public partial class SettingsPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal Microsoft.Phone.Controls.ListPicker ListPickerDuration;
        
        internal Microsoft.Phone.Controls.TimePicker StartTimePicker;
        
        internal Microsoft.Phone.Controls.TimePicker EndTimePicker;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/MeetingPlanner;component/Pages/SettingsPage.xaml", System.UriKind.Relative));
            this.ListPickerDuration = ((Microsoft.Phone.Controls.ListPicker)(this.FindName("ListPickerDuration")));
            this.StartTimePicker = ((Microsoft.Phone.Controls.TimePicker)(this.FindName("StartTimePicker")));
            this.EndTimePicker = ((Microsoft.Phone.Controls.TimePicker)(this.FindName("EndTimePicker")));
        }
    }
}

#pragma warning restore 1591
