/*
 * Models the search results: TimeSlot is one free period on one day, and DateSlot groups the free
 * periods of a single day for a grouped list. The view model builds TimeSlots from calendar gaps,
 * groups them by the midnight of their start, and wraps each group in a DateSlot. The DateSlot
 * passes the key and the enumeration through to the wrapped grouping.
 */
namespace MeetingPlanner.Models
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    public class TimeSlot : NotifiableObject
    {
        public const string StartTimePropertyName = "StartTime";
        public const string EndTimePropertyName = "EndTime";
        public const string PeriodPropertyName = "Period";

        private DateTime _startTime;
        private DateTime _endTime;

        public DateTime StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                if (_startTime != value)
                {
                    _startTime = value;
                    NotifyPropertyChanged(StartTimePropertyName);
                    // Period is computed from both times, so a change to either time must also
                    // announce Period for bound text to update.
                    NotifyPropertyChanged(PeriodPropertyName);
                }
            }
        }

        public DateTime EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                if (_endTime != value)
                {
                    _endTime = value;
                    NotifyPropertyChanged(EndTimePropertyName);
                    NotifyPropertyChanged(PeriodPropertyName);
                }
            }
        }

        public string Period
        {
            get
            {
                // Uses a 12-hour clock in the invariant culture, so 09:00 to 10:30 gives "09:00 AM
                // to 10:30 AM".
                return string.Format("{0} to {1}", StartTime.ToString("hh:mm tt", CultureInfo.InvariantCulture), EndTime.ToString("hh:mm tt", CultureInfo.InvariantCulture));
            }
        }
    }

    public class DateSlot : IGrouping<DateTime, TimeSlot>
    {
        private readonly IGrouping<DateTime, TimeSlot> _internalGrouping;
        public DateSlot(IGrouping<DateTime, TimeSlot> internalGrouping)
        {
            _internalGrouping = internalGrouping;
        }

        /// <summary>
        /// Two DateSlots are equal when their days are, whatever slots they hold; GetHashCode uses
        /// the same key so that hashing agrees with equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var objectToCompare = obj as DateSlot;
            return objectToCompare != null && Key.Equals(objectToCompare.Key);
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public DateTime Key { get { return _internalGrouping.Key; } }

        /// <summary>
        /// Header text: the full weekday name, a two-digit day and the full month name in English,
        /// without the year.
        /// </summary>
        public string KeyDisplay { get { return Key.ToString("dddd, dd MMMM", CultureInfo.InvariantCulture); } }

        public IEnumerator<TimeSlot> GetEnumerator()
        {
            return _internalGrouping.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalGrouping.GetEnumerator();
        }
    }
}
