namespace MeetingPlanner
{
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Navigation;
    using BugSense;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using MeetingPlanner.ViewModels;

    public partial class App
    {
        /// <summary>
        /// Set once per process by InitializePhoneApplication so a second call cannot build another
        /// frame.
        /// </summary>
        private bool _isPhoneApplicationInitialized;
        /// <summary>
        /// Static so every page shares one view model; created lazily by the ViewModel property.
        /// </summary>
        private static ViewModel _viewModel;

        public App()
        {
            BugSenseHandler.Instance.Init(this, "YOUR_BUGSENSE_API_KEY");
            
            
            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // Must follow InitializePhoneApplication, because RootFrame is null until that method
            // assigns it.
            TiltEffect.SetIsTiltEnabled(RootFrame, true);
        }

        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Lazily creates the shared view model on first access, so pages and lifecycle handlers
        /// always get the same instance.
        /// </summary>
        public static ViewModel ViewModel
        {
            get
            {
                return _viewModel ?? (_viewModel = new ViewModel());
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void ApplicationLaunching(object sender, LaunchingEventArgs e)
        {
            com.mtiks.winmobile.mtiks.Instance.Start("YOUR_MTIKS_APP_KEY", System.Reflection.Assembly.GetExecutingAssembly());
            // A fresh launch always reloads the stored settings.
            ViewModel.LoadData();
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void ApplicationActivated(object sender, ActivatedEventArgs e)
        {
            // When restoring the previous state, we need to load the data.
            com.mtiks.winmobile.mtiks.Instance.Start("YOUR_MTIKS_APP_KEY", System.Reflection.Assembly.GetExecutingAssembly());
            // When the process was kept alive the view model still holds its data, so it is only
            // reloaded when it was lost.
            if (!ViewModel.IsDataLoaded)
            {
                ViewModel.LoadData();
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void ApplicationDeactivated(object sender, DeactivatedEventArgs e)
        {
            com.mtiks.winmobile.mtiks.Instance.Stop();
            // Settings are written back on both deactivation and closing, because either may be
            // the last chance before the process ends.
            ViewModel.SaveData();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void ApplicationClosing(object sender, ClosingEventArgs e)
        {
            com.mtiks.winmobile.mtiks.Instance.Stop();
            ViewModel.SaveData();
        }

        // Code to execute if a navigation fails
        private static void RootFrameNavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger the failure is ignored and the app keeps running.
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against attaching the Navigated and NavigationFailed handlers twice.
            if (_isPhoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrameNavigationFailed;

            // Ensure we don't initialize again
            _isPhoneApplicationInitialized = true;
        }

        #endregion
    }
}
