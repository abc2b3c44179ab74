/*
 * Holds the state shared by both pages: the search settings, the busy flags and the free times
 * grouped by day. LoadData must run before Settings is read; the app calls it on launch and
 * activation, and SaveData stores Settings on deactivation and closing. A search runs
 * ValidateSettings first, then FindAvailableTime, which starts an asynchronous calendar query.
 * AppointmentsSearchCompleted then cuts the range into daily windows, removes busy appointments,
 * keeps gaps long enough for the meeting, groups them into DateSlots and finally sets IsFindEnded.
 */
namespace MeetingPlanner.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using Itenso.TimePeriod;
    using MeetingPlanner.Models;
    using Microsoft.Phone.UserData;

    public class ViewModel : NotifiableObject
    {
        public const string SettingsPropertyName = "Settings";
        public const string IsFindingPropertyName = "IsFinding";
        public const string IsFindEndedPropertyName = "IsFindEnded";
        public const string DateSlotsPropertyName = "DateSlots";

        private Settings _settings;
        private bool _isFinding;
        /// <summary>
        /// Goes false when a search starts and true when its results are in, so each finished
        /// search raises exactly one change, which SettingsPage waits for.
        /// </summary>
        private bool _isFindEnded;
        private Appointments _appointments;
        private List<DateSlot> _dateSlots;

        public bool IsDataLoaded { get; private set; }
        public Settings Settings
        {
            get { return _settings; }

            private set
            {
                if (_settings != value)
                {
                    _settings = value;
                    NotifyPropertyChanged(SettingsPropertyName);
                }
            }
        }

        public bool IsFinding
        {
            get { return _isFinding; }

            set
            {
                if (_isFinding != value)
                {
                    _isFinding = value;
                    NotifyPropertyChanged(IsFindingPropertyName);
                }
            }
        }

        public bool IsFindEnded
        {
            get { return _isFindEnded; }

            private set
            {
                if (_isFindEnded != value)
                {
                    _isFindEnded = value;
                    NotifyPropertyChanged(IsFindEndedPropertyName);
                }
            }
        }

        public List<DateSlot> DateSlots
        {
            get { return _dateSlots; }

            private set
            {
                if (_dateSlots != value)
                {
                    _dateSlots = value;
                    NotifyPropertyChanged(DateSlotsPropertyName);
                }
            }
        }

        public void LoadData()
        {
            Settings settings;
            // Reads the Settings object that SaveData stored under the same key; on a first run
            // nothing is found and settings stays null.
            IsolatedStorageSettings.ApplicationSettings.TryGetValue(SettingsPropertyName, out settings);

            if (settings == null)
            {
                var currentDateTime = DateTime.Now;
                // Defaults to a single day, today from 08:00 to 17:00, with a 60-minute meeting
                // and weekends excluded, which are the field defaults of Settings.
                Settings = new Settings { StartDate = new DateTime(currentDateTime.Year, currentDateTime.Month,
                        currentDateTime.Day, 8, 0, 0), EndDate = new DateTime(currentDateTime.Year, currentDateTime.Month,
                        currentDateTime.Day, 17, 0, 0) };
            }
            else
            {
                Settings = settings;

                var currentDateTime = DateTime.Now;
                var currentDate = new DateTime(currentDateTime.Year, currentDateTime.Month,
                    currentDateTime.Day);

                // A date before today is moved to today with its time of day kept, so a saved
                // start of 09:30 on an earlier day becomes 09:30 today. Dates from today onward
                // stay as saved.
                if (Settings.StartDate < currentDate)
                {
                    Settings.StartDate = currentDate + Settings.StartDate.TimeOfDay;
                }

                if (Settings.EndDate < currentDate)
                {
                    Settings.EndDate = currentDate + Settings.EndDate.TimeOfDay;
                }
            }

            // ApplicationActivated checks this flag to skip reloading when the view model survived
            // in memory.
            IsDataLoaded = true;
        }

        public void SaveData()
        {
            IsolatedStorageSettings.ApplicationSettings[SettingsPropertyName] = Settings;
        }

        public bool ValidateSettings(out string errorTitle, out string errorMessage)
        {
            // The rules are checked in order, and the first failure sets the title and message; on
            // success both stay null.
            var validationSuccess = false;

            errorTitle = null;
            errorMessage = null;

            var currentDateTime = DateTime.Now;
            var currentDate = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day);

            if (Settings.StartDate < currentDate)
            {
                errorTitle = "Invalid start date";
                errorMessage = "Please enter a start date higher or equal of today.";
            }
            else if (Settings.EndDate < currentDate)
            {
                errorTitle = "Invalid end date";
                errorMessage = "Please enter an end date higher or equal of today.";
            }
            else if (Settings.EndDate < Settings.StartDate)
            {
                errorTitle = "Invalid end date";
                errorMessage = "Please enter an end date higher or equal to the start date.";
            }
            else
            {
                // Exactly 365 days passes the check below, but 365 days and one hour does not.
                var difference = Settings.EndDate - Settings.StartDate;

                if (difference.TotalDays > 365)
                {
                    errorTitle = "Invalid time period";
                    errorMessage = "The number of days between the end date and the start date should be less than one year.";
                }
                else if (Settings.EndDate.TimeOfDay < Settings.StartDate.TimeOfDay)
                {
                    // Reached when the end time of day is earlier than the start time of day,
                    // whatever the dates, because each day is searched between those two times.
                    errorTitle = "Invalid end time";
                    errorMessage = "Please enter an end time higher than the start time.";
                }
                else if (Settings.DurationInMins != 0 && (Settings.EndDate.TimeOfDay - Settings.StartDate.TimeOfDay).TotalMinutes < Settings.DurationInMins)
                {
                    // Reached when the daily window is shorter than the meeting: 09:00 to 09:45
                    // with 60 minutes fails because 45 < 60. A duration of 0 skips this rule.
                    errorTitle = "Invalid time period";
                    errorMessage = "Please enter a time period higher or equal of the selected duration.";
                }
                else
                {
                    validationSuccess = true;
                }
            }

            return validationSuccess;
        }

        public void FindAvailableTime()
        {
            com.mtiks.winmobile.mtiks.Instance.postEventAttributes("FindAvailableTime", null);
            // IsFindEnded goes false before the query so that its later change to true is a real
            // change that raises the event.
            IsFinding = true;
            IsFindEnded = false;

            if (_appointments == null)
            {
                _appointments = new Appointments();
                _appointments.SearchCompleted += AppointmentsSearchCompleted;
            }

            if (DateSlots == null)
            {
                DateSlots = new List<DateSlot>();
            }
            else
            {
                // The existing list is refilled in place, so DateSlots raises its own change only
                // when the list is first created.
                DateSlots.Clear();
            }

            // The query covers StartDate to EndDate including their times, and its results arrive
            // later in AppointmentsSearchCompleted.
            _appointments.SearchAsync(Settings.StartDate, Settings.EndDate, 3650, null); //10 years
        }

        public bool HasDateSlots()
        {
            return DateSlots != null && DateSlots.Count > 0;
        }

        private void AppointmentsSearchCompleted(object sender, AppointmentsSearchEventArgs e)
        {
            // Appointments marked Free don't block time; every other status counts as busy.
            var appointments = new List<Appointment>(e.Results.Where(appointment => appointment.Status != AppointmentStatus.Free));
            // Counts the calendar days in the range. From 08:00 on one day to 17:00 two days later
            // is 2.375 days, which truncates to 2, and adding 1 gives 3 daily windows.
            var numberOfDays = (uint)(Settings.EndDate - Settings.StartDate).TotalDays + 1;
            var timeSlots = new List<TimeSlot>();
            for (var i = 0; i < numberOfDays; i++)
            {
                var startDate = Settings.StartDate.AddDays(i);
                var endDate = Settings.EndDate.AddDays(i);

                // Rebuilds the end on the same day as startDate, keeping EndDate's hour, minute
                // and second, so each window spans one day from the start time to the end time.
                endDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, endDate.Hour, endDate.Minute, endDate.Second);

                timeSlots.AddRange(GetTimeSlots(startDate, endDate, appointments));
            }

            // Groups the slots by the midnight of their start day; days without free slots,
            // including skipped weekend days, get no group.
            DateSlots.AddRange(timeSlots.GroupBy(timeSlot =>
                {
                    var startTime = timeSlot.StartTime;
                    return new DateTime(startTime.Year, startTime.Month, startTime.Day);
                }).Select(tempDateSlot => new DateSlot(tempDateSlot)));

            // Set last, so SettingsPage, which reacts to this change, finds DateSlots already
            // filled.
            IsFindEnded = true;
        }

        private IEnumerable<TimeSlot> GetTimeSlots(DateTime startTime, DateTime endTime, IEnumerable<Appointment> appointments)
        {
            IList<TimeSlot> timeSlots = new List<TimeSlot>();

            // When weekends are excluded, Saturdays and Sundays are skipped and give an empty list
            // for that day.
            if (IsDateNeedVerification(startTime))
            {
                var selectedAppointments = new List<Appointment>();
                var availableTime = new TimeRange(startTime, endTime, true);
                foreach (var appointment in appointments)
                {
                    if (availableTime.OverlapsWith(new TimeRange(appointment.StartTime, appointment.EndTime, false)))
                    {
                        selectedAppointments.Add(appointment);
                    }
                }

                timeSlots = GetTimeSlots(availableTime, selectedAppointments);
            }

            return timeSlots;
        }

        [SuppressMessage("Microsoft.Readability", "CA1502:AvoidExcessiveComplexity", Justification = "No reason to complicate the code for this.")]
        private IList<TimeSlot> GetTimeSlots(TimeRange availableTimeRange, IEnumerable<Appointment> appointments)
        {
            var busyPeriods = new TimePeriodCollection();
            foreach (var appointment in appointments)
            {
                busyPeriods.Add(new TimeRange(appointment.StartTime, appointment.EndTime, false));
            }

            var timeCalendar = new TimeCalendar();
            var gapCalculator = new TimeGapCalculator<TimeRange>(timeCalendar);
            // Gets the parts of the window that no busy appointment covers. A window of 08:00 to
            // 17:00 with busy periods 09:00 to 10:00 and 12:00 to 13:30 gives 08:00 to 09:00,
            // 10:00 to 12:00 and 13:30 to 17:00.
            var gaps = gapCalculator.GetGaps(busyPeriods, availableTimeRange);
            gaps.SortByStart();

            var tempTimeSlots = new List<TimeSlot>();
            foreach (ITimePeriod gap in gaps)
            {
                // Keeps gaps at least as long as the meeting, rounding partial minutes up, so 59.5
                // minutes counts as 60. With a 90-minute meeting the 08:00 to 09:00 gap above is
                // dropped.
                if (Math.Ceiling(gap.Duration.TotalMinutes) >= Settings.DurationInMins)
                {
                    tempTimeSlots.Add(new TimeSlot { StartTime = gap.Start, EndTime = gap.End });
                }
            }

            return tempTimeSlots;
        }

        private bool IsDateNeedVerification(DateTime dateTime)
        {
            var result = true;

            if (!Settings.AreWeekendsIncluded)
            {
                var dayOfWeek = dateTime.DayOfWeek;
                result = dayOfWeek != DayOfWeek.Saturday && dayOfWeek != DayOfWeek.Sunday;
            }

            return result;
        }
    }
}
