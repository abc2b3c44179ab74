/*
 * Holds the meeting search parameters that the settings page edits and the view model saves: a
 * meeting length in minutes, a date-and-time range and a weekend flag. Each setter stores the
 * value and raises PropertyChanged only when the value really changes. Durations supplies the
 * picker labels, and GetDurationInMins and DurationConverter translate between those labels and
 * minutes.
 */
namespace MeetingPlanner.Models
{
    using System;

    public class Settings : NotifiableObject
    {
        public const string DurationInMinsPropertyName = "DurationInMins";
        public const string StartDatePropertyName = "StartDate";
        public const string EndDatePropertyName = "EndDate";
        public const string AreWeekendsIncludedPropertyName = "AreWeekendsIncluded";

        /// <summary>
        /// Defaults to 60 minutes, which the picker shows as "1 hour".
        /// </summary>
        private uint _durationInMins = 60;
        private DateTime _startDate;
        private DateTime _endDate;
        private bool _areWeekendsIncluded;

        /// <summary>
        /// The order matters: DurationConverter picks labels by index and GetDurationInMins matches
        /// these exact strings, so adding or moving an entry means updating both.
        /// </summary>
        public static readonly string[] Durations =
            {
                "5 minutes",
                "10 minutes",
                "15 minutes",
                "30 minutes",
                "45 minutes",
                "1 hour",
                "1.5 hours",
                "2 hours",
                "3 hours",
                "4 hours",
                "5 hours",
                "6 hours",
                "7 hours",
                "8 hours"
            };


        public uint DurationInMins
        {
            get { return _durationInMins; }

            set
            {
                if (_durationInMins != value)
                {
                    _durationInMins = value;
                    NotifyPropertyChanged(DurationInMinsPropertyName);
                }
            }
        }

        /// <summary>
        /// The date part starts the searched range and the time of day starts each day's window;
        /// the view model reads the two parts separately.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }

            set
            {
                if (_startDate != value)
                {
                    _startDate = value;
                    NotifyPropertyChanged(StartDatePropertyName);
                }
            }
        }

        /// <summary>
        /// Likewise, the date part ends the range and the time of day ends each daily window. With
        /// this at 17:00 and StartDate at 08:00, every day is searched from 08:00 to 17:00.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }

            set
            {
                if (_endDate != value)
                {
                    _endDate = value;
                    NotifyPropertyChanged(EndDatePropertyName);
                }
            }
        }

        public bool AreWeekendsIncluded
        {
            get { return _areWeekendsIncluded; }

            set
            {
                if (_areWeekendsIncluded != value)
                {
                    _areWeekendsIncluded = value;
                    NotifyPropertyChanged(AreWeekendsIncludedPropertyName);
                }
            }
        }

        /// <summary>
        /// Any text not listed, including null, leaves the starting value, so an unknown label
        /// becomes 5 minutes; "1.5 hours" yields 90.
        /// </summary>
        public static uint GetDurationInMins(string durationText)
        {
            var duration = 5U;
            switch (durationText)
            {
                case "5 minutes": duration = 5U; break;
                case "10 minutes": duration = 10U; break;
                case "15 minutes": duration = 15U; break;
                case "30 minutes": duration = 30U; break;
                case "45 minutes": duration = 45U; break;
                case "1 hour": duration = 60U; break;
                case "1.5 hours": duration = 90U; break;
                case "2 hours": duration = 120U; break;
                case "3 hours": duration = 180U; break;
                case "4 hours": duration = 240U; break;
                case "5 hours": duration = 300U; break;
                case "6 hours": duration = 360U; break;
                case "7 hours": duration = 420U; break;
                case "8 hours": duration = 480U; break;
            }

            return duration;
        }
    }
}
