/*
 * Drives the app end to end through the stub frame, buttons and lifetime service. Each test
 * launches the app on the settings page, sets the period, taps the find button, and checks the
 * page shown and the message box text captured from the console. Persistence tests raise closing,
 * deactivation and activation, then clear the app's cached view model so the settings must come
 * back from isolated storage. Parallel runs are off because the tests share static state: that
 * cache, the stored appointments, the console and the storage.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MeetingPlanner.Tests
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using MeetingPlanner.Models;
    using MeetingPlanner.Pages;
    using MeetingPlanner.ViewModels;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.UserData;
    using Xunit;

    public partial class MeetingPlannerTests
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so this resets shared state first: no cached
        /// view model, no appointments and an emptied isolated store.
        /// </summary>
        public MeetingPlannerTests()
        {
            ResetViewModel();
            Appointments.Stored.Clear();
            using (var store = IsolatedStorageFile.GetUserStoreForDomain())
            {
                store.Remove();
            }
        }

        [Fact]
        public void StartPageListsTheDurations()
        {
            var page = Start().RootFrame.Content;

            Assert.IsType<SettingsPage>(page);
            Assert.Equal(Settings.Durations, ((ListPicker)page.FindName("ListPickerDuration")).ItemsSource);
        }

        [Fact]
        public void FindWithFreeTimeShowsTheAvailableTimes()
        {
            var app = Start();
            // Tomorrow 08:00 to a week later at 17:00, with no appointments, so free time is
            // found.
            SetPeriod(DateTime.Today.AddDays(1).AddHours(8), DateTime.Today.AddDays(7).AddHours(17), true);

            var output = TapFind(app);

            var page = Assert.IsType<AvailableTimes>(app.RootFrame.Content);
            Assert.True(((ViewModel)page.DataContext).HasDateSlots());
            Assert.False(App.ViewModel.IsFinding);
            Assert.Equal(string.Empty, output);
        }

        [Fact]
        public void FindWithInvalidSettingsShowsTheErrorAndStays()
        {
            var app = Start();
            SetPeriod(DateTime.Today.AddDays(2).AddHours(8), DateTime.Today.AddDays(1).AddHours(17), false);

            var output = TapFind(app);

            Assert.Equal("Invalid end date\nPlease enter an end date higher or equal to the start date.\n", output);
            Assert.IsType<SettingsPage>(app.RootFrame.Content);
        }

        [Fact]
        public void FindWithNoFreeTimeSaysSoAndStays()
        {
            var app = Start();
            SetPeriod(DateTime.Today.AddDays(1).AddHours(8), DateTime.Today.AddDays(1).AddHours(17), true);
            // Busy from 07:00 to 18:00 covers tomorrow's whole 08:00 to 17:00 window, so no gap is
            // left.
            Appointments.Stored.Add(new Appointment { StartTime = DateTime.Today.AddDays(1).AddHours(7), EndTime = DateTime.Today.AddDays(1).AddHours(18), Status = AppointmentStatus.Busy });

            var output = TapFind(app);

            Assert.Equal("No time available!\nModify the end date.\n", output);
            Assert.IsType<SettingsPage>(app.RootFrame.Content);
            Assert.False(App.ViewModel.IsFinding);
        }

        [Fact]
        public void AvailableTimesWithoutSlotsGoesBack()
        {
            var app = Start();

            // With no search run there are no slots, and the frame ends back on the settings page.
            app.RootFrame.Navigate(new Uri("/Pages/AvailableTimes.xaml", UriKind.Relative));

            Assert.IsType<SettingsPage>(app.RootFrame.Content);
        }

        [Fact]
        public void ClosingStoresTheSettingsAndLaunchingRestoresThemWithPastDatesMovedToToday()
        {
            Start();
            var settings = App.ViewModel.Settings;
            Assert.Equal(new object[] { 60U, DateTime.Today.AddHours(8), DateTime.Today.AddHours(17), false }, new object[] { settings.DurationInMins, settings.StartDate, settings.EndDate, settings.AreWeekendsIncluded });
            settings.DurationInMins = 90;
            // Both dates lie in the past. After the restore, the stored times of day are kept but
            // both dates become today, as the later assert shows with 09:00 and 18:00.
            SetPeriod(DateTime.Today.AddDays(-3).AddHours(9), DateTime.Today.AddDays(-1).AddHours(18), true);
            PhoneApplicationService.Current.RaiseClosing();
            // Dropping the cached view model forces the next Start to load settings from storage
            // instead of reusing the instance in memory.
            ResetViewModel();

            Start();

            settings = App.ViewModel.Settings;
            Assert.Equal(new object[] { 90U, DateTime.Today.AddHours(9), DateTime.Today.AddHours(18), true }, new object[] { settings.DurationInMins, settings.StartDate, settings.EndDate, settings.AreWeekendsIncluded });
        }

        [Fact]
        public void ActivatedReloadsOnlyWhatIsNotLoaded()
        {
            Start();
            App.ViewModel.Settings.DurationInMins = 90;
            PhoneApplicationService.Current.RaiseDeactivated();
            App.ViewModel.Settings.DurationInMins = 120;

            // The view model survived, so activation keeps the in-memory 120 rather than the 90
            // saved on deactivation.
            PhoneApplicationService.Current.RaiseActivated();
            Assert.Equal(120U, App.ViewModel.Settings.DurationInMins);

            ResetViewModel();
            // With the view model gone, activation loads the 90 saved at deactivation.
            PhoneApplicationService.Current.RaiseActivated();
            Assert.Equal(90U, App.ViewModel.Settings.DurationInMins);
        }

        private static void SetPeriod(DateTime start, DateTime end, bool areWeekendsIncluded)
        {
            App.ViewModel.Settings.StartDate = start;
            App.ViewModel.Settings.EndDate = end;
            App.ViewModel.Settings.AreWeekendsIncluded = areWeekendsIncluded;
        }

        private static App Start()
        {
            var app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.Navigate(new Uri("/Pages/SettingsPage.xaml", UriKind.Relative));
            return app;
        }

        private static string TapFind(App app)
        {
            // The message box stub writes to Console.Out, so its text lands here. A bare line feed
            // as NewLine keeps the expected strings the same on every platform.
            var output = new StringWriter { NewLine = "\n" };
            var console = Console.Out;
            Console.SetOut(output);
            app.RootFrame.Content.Elements.OfType<Button>().Single().Tap();
            Console.SetOut(console);
            return output.ToString();
        }

        private static void ResetViewModel()
        {
            // Clears App's private static _viewModel field by reflection; renaming that field
            // breaks every test.
            typeof(App).GetField("_viewModel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }
}
