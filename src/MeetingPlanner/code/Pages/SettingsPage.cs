/*
 * Lets the user edit the search settings and start a search on the shared view model, then reacts
 * when the asynchronous search finishes. The page listens for view model changes only while it is
 * shown. When a search ends it moves to the results page, or warns the user when nothing was
 * found.
 */
namespace MeetingPlanner.Pages
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Navigation;
    using MeetingPlanner.Models;
    using MeetingPlanner.ViewModels;
    using Microsoft.Phone.Controls;
    public partial class SettingsPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            DataContext = App.ViewModel;

            ListPickerDuration.ItemsSource = Settings.Durations;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Subscribing here and unsubscribing in OnNavigatedFrom keeps one handler per visit,
            // so returning to this page doesn't stack duplicate handlers.
            App.ViewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            App.ViewModel.PropertyChanged -= ViewModelPropertyChanged;

            base.OnNavigatedFrom(e);
        }

        private void ButtonFindAvailableTimeClick(object sender, RoutedEventArgs e)
        {
            string errorTitle, errorMessage;
            // The search runs only after validation passes; otherwise the title and message of the
            // first failed rule are shown.
            if (App.ViewModel.ValidateSettings(out errorTitle, out errorMessage))
            {
                App.ViewModel.FindAvailableTime();
            }
            else
            {
                MessageBox.Show(errorMessage, errorTitle, MessageBoxButton.OK);
            }
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ViewModel.IsFindEndedPropertyName)
            {
                if (App.ViewModel.IsFindEnded)
                {
                    if (App.ViewModel.DateSlots.Count > 0)
                    {
                        // IsFinding stays true here; AvailableTimes clears it when it arrives.
                        NavigationService.Navigate(new Uri(@"/Pages/AvailableTimes.xaml", UriKind.Relative));
                    }
                    else
                    {
                        App.ViewModel.IsFinding = false;
                        MessageBox.Show("Modify the end date.", "No time available!", MessageBoxButton.OK);
                    }
                }
            }
        }
    }
}
