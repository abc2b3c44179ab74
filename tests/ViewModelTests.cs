/*
 * Tests the view model and converters directly, without navigation: the free-slot search over
 * fixed appointments, the order of the settings checks, and both converters' mappings. Through the
 * partial class these tests share the page tests' constructor and helpers, so each one starts with
 * no appointments and a fresh view model.
 */
namespace MeetingPlanner.Tests
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using MeetingPlanner.Converters;
    using MeetingPlanner.Models;
    using Microsoft.Phone.UserData;
    using Xunit;

    public partial class MeetingPlannerTests
    {
        /// <summary>
        /// Worked case for Friday 08:00 to 17:00. Busy 07:00 to 08:00 only touches the start, and
        /// Busy 09:00 to 10:00 splits the morning. Free 10:00 to 15:00 blocks nothing, while
        /// Tentative 12:00 to 16:30 does. The gaps are therefore 08 to 09, 10 to 12 and 16:30 to
        /// 17:00, and the last, at 30 minutes, is shorter than the default 60-minute duration and
        /// dropped. On Sunday, 11:00 to 12:00 and 11:30 to 13:00 merge into one block.
        /// </summary>
        [Theory]
        [InlineData(false, "Friday, 08 January: 08:00 AM to 09:00 AM, 10:00 AM to 12:00 PM")]
        [InlineData(true, "Friday, 08 January: 08:00 AM to 09:00 AM, 10:00 AM to 12:00 PM | Saturday, 09 January: 08:00 AM to 05:00 PM | Sunday, 10 January: 08:00 AM to 11:00 AM, 01:00 PM to 05:00 PM")]
        public void FindAvailableTimeListsTheFreePeriodsDayByDay(bool areWeekendsIncluded, string expected)
        {
            Add("2027-01-08 07:00", "2027-01-08 08:00", AppointmentStatus.Busy);
            Add("2027-01-08 09:00", "2027-01-08 10:00", AppointmentStatus.Busy);
            Add("2027-01-08 10:00", "2027-01-08 15:00", AppointmentStatus.Free);
            Add("2027-01-08 12:00", "2027-01-08 16:30", AppointmentStatus.Tentative);
            Add("2027-01-08 18:00", "2027-01-08 19:00", AppointmentStatus.Busy);
            Add("2027-01-10 11:00", "2027-01-10 12:00", AppointmentStatus.Busy);
            Add("2027-01-10 11:30", "2027-01-10 13:00", AppointmentStatus.OutOfOffice);
            App.ViewModel.LoadData();
            SetPeriod(new DateTime(2027, 1, 8, 8, 0, 0), new DateTime(2027, 1, 10, 17, 0, 0), areWeekendsIncluded);

            App.ViewModel.FindAvailableTime();

            Assert.True(App.ViewModel.IsFindEnded);
            Assert.Equal(expected, string.Join(" | ", App.ViewModel.DateSlots.Select(day => day.KeyDisplay + ": " + string.Join(", ", day.Select(slot => slot.Period)))));
        }

        /// <summary>
        /// Each row breaks one rule, in check order: start before today, end before today, end date
        /// before start date, span over a year, end time of day not after start time of day (09:00
        /// the next day still fails against 10:00), and a one-hour window shorter than 120 minutes.
        /// The last row is valid.
        /// </summary>
        [Theory]
        [InlineData(-1, 8, 1, 17, 60U, "Invalid start date", "Please enter a start date higher or equal of today.")]
        [InlineData(0, 8, -1, 17, 60U, "Invalid end date", "Please enter an end date higher or equal of today.")]
        [InlineData(2, 8, 1, 17, 60U, "Invalid end date", "Please enter an end date higher or equal to the start date.")]
        [InlineData(0, 8, 400, 17, 60U, "Invalid time period", "The number of days between the end date and the start date should be less than one year.")]
        [InlineData(0, 10, 1, 9, 60U, "Invalid end time", "Please enter an end time higher than the start time.")]
        [InlineData(0, 8, 1, 9, 120U, "Invalid time period", "Please enter a time period higher or equal of the selected duration.")]
        [InlineData(0, 8, 1, 9, 60U, null, null)]
        public void ValidateSettingsNamesTheFirstFault(int startDay, int startHour, int endDay, int endHour, uint duration, string title, string message)
        {
            App.ViewModel.LoadData();
            App.ViewModel.Settings.DurationInMins = duration;
            SetPeriod(DateTime.Today.AddDays(startDay).AddHours(startHour), DateTime.Today.AddDays(endDay).AddHours(endHour), false);

            string errorTitle, errorMessage;
            var isValid = App.ViewModel.ValidateSettings(out errorTitle, out errorMessage);

            // Comparing all three together reports every mismatch in one failure; a null title
            // means valid, with both outs null.
            Assert.Equal(new object[] { title == null, title, message }, new object[] { isValid, errorTitle, errorMessage });
        }

        [Fact]
        public void DurationConverterConvertsEveryDurationBothWays()
        {
            // The fourteen durations in minutes, in the same order as Settings.Durations.
            var minutes = new uint[] { 5, 10, 15, 30, 45, 60, 90, 120, 180, 240, 300, 360, 420, 480 };
            var converter = new DurationConverter();

            Assert.Equal(Settings.Durations, minutes.Select(duration => converter.Convert(duration, typeof(string), null, CultureInfo.InvariantCulture)));
            Assert.Equal(minutes, Settings.Durations.Select(text => (uint)converter.ConvertBack(text, typeof(uint), null, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The parameter "true" inverts the mapping, while null or "false" maps true to Visible.
        /// </summary>
        [Theory]
        [InlineData(true, null, Visibility.Visible)]
        [InlineData(false, null, Visibility.Collapsed)]
        [InlineData(true, "true", Visibility.Collapsed)]
        [InlineData(false, "true", Visibility.Visible)]
        [InlineData(true, "false", Visibility.Visible)]
        public void VisibilityConverterFollowsTheValueAndItsParameter(bool value, string parameter, Visibility expected)
        {
            Assert.Equal(expected, new VisibilityConverter().Convert(value, typeof(Visibility), parameter, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Parses with the invariant culture, so the yyyy-MM-dd HH:mm strings read the same on any
        /// machine.
        /// </summary>
        private static void Add(string start, string end, AppointmentStatus status)
        {
            Appointments.Stored.Add(new Appointment { StartTime = DateTime.Parse(start, CultureInfo.InvariantCulture), EndTime = DateTime.Parse(end, CultureInfo.InvariantCulture), Status = status });
        }
    }
}
