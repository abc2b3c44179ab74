/*
 * Turns a duration in minutes into its label from Settings.Durations for display, and turns a
 * picked label back into minutes through Settings.GetDurationInMins, so a bound duration
 * round-trips: 60 becomes "1 hour" and goes back to 60.
 */
namespace MeetingPlanner.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using MeetingPlanner.Models;

    public class DurationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A minute count that matches none of the fourteen cases falls back to the first
            // label, "5 minutes". The indices below must follow the order of Settings.Durations.
            var durationString = Settings.Durations[0];
            // The value must be a boxed uint, as Settings.DurationInMins is; any other type makes
            // this cast throw.
            var duration = (uint)value;

            switch (duration)
            {
                case 5: durationString = Settings.Durations[0]; break;
                case 10: durationString = Settings.Durations[1]; break;
                case 15: durationString = Settings.Durations[2]; break;
                case 30: durationString = Settings.Durations[3]; break;
                case 45: durationString = Settings.Durations[4]; break;
                case 60: durationString = Settings.Durations[5]; break;
                case 90: durationString = Settings.Durations[6]; break;
                case 120: durationString = Settings.Durations[7]; break;
                case 180: durationString = Settings.Durations[8]; break;
                case 240: durationString = Settings.Durations[9]; break;
                case 300: durationString = Settings.Durations[10]; break;
                case 360: durationString = Settings.Durations[11]; break;
                case 420: durationString = Settings.Durations[12]; break;
                case 480: durationString = Settings.Durations[13]; break;
            }

            return durationString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Settings.GetDurationInMins((string)value);
        }
    }
}
