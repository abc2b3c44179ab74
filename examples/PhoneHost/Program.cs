/*
 * Runs one meeting search from the command line. Appointments from a semicolon-separated file go
 * into the stub calendar, and the app starts on its settings page. The optional arguments replace
 * the duration, period and weekend choice. The page's first button is then tapped, and the free
 * slots are printed day by day.
 */
namespace PhoneHost
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using MeetingPlanner;
    using MeetingPlanner.Converters;
    using MeetingPlanner.Pages;
    using MeetingPlanner.ViewModels;
    using Microsoft.Phone.Shell;
    using Microsoft.Phone.UserData;

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: PhoneHost CALENDAR_FILE [DURATION START END [weekends]]");
                return 1;
            }

            // Each non-blank line is start;end;status. Dates use the invariant culture, and the
            // status must spell an AppointmentStatus name exactly, because Enum.Parse is
            // case-sensitive here.
            foreach (var fields in File.ReadAllLines(args[0]).Where(line => line.Trim().Length > 0).Select(line => line.Split(';')))
            {
                Appointments.Stored.Add(new Appointment
                    {
                        StartTime = DateTime.Parse(fields[0], CultureInfo.InvariantCulture),
                        EndTime = DateTime.Parse(fields[1], CultureInfo.InvariantCulture),
                        Status = (AppointmentStatus)Enum.Parse(typeof(AppointmentStatus), fields[2].Trim())
                    });
            }

            var app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            app.RootFrame.Navigate(new Uri("/Pages/SettingsPage.xaml", UriKind.Relative));

            // With fewer than four arguments, the settings stay as the app holds them after
            // launch.
            if (args.Length >= 4)
            {
                var settings = App.ViewModel.Settings;
                settings.DurationInMins = (uint)new DurationConverter().ConvertBack(args[1], typeof(uint), null, CultureInfo.InvariantCulture);
                settings.StartDate = DateTime.Parse(args[2], CultureInfo.InvariantCulture);
                settings.EndDate = DateTime.Parse(args[3], CultureInfo.InvariantCulture);
                settings.AreWeekendsIncluded = args.Length > 4 && args[4] == "weekends";
            }

            // If the search fails validation or finds no time, the frame stays on SettingsPage and
            // no slots are printed.
            app.RootFrame.Content.Elements.OfType<Button>().First().Tap();

            if (app.RootFrame.Content is AvailableTimes)
            {
                foreach (var dateSlot in ((ViewModel)app.RootFrame.Content.DataContext).DateSlots)
                {
                    Console.WriteLine(dateSlot.KeyDisplay);
                    foreach (var timeSlot in dateSlot)
                    {
                        Console.WriteLine("    " + timeSlot.Period);
                    }
                }
            }

            PhoneApplicationService.Current.RaiseClosing();
            return 0;
        }
    }
}
