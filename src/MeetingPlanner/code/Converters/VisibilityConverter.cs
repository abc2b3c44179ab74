/*
 * Maps a bound bool to Visible or Collapsed, with an optional string parameter that inverts the
 * mapping.
 */
namespace MeetingPlanner.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility;

            if (parameter != null)
            {
                // The parameter must parse as a Boolean such as "True" or "False", or Parse
                // throws. With "True", a true value gives Collapsed and false gives Visible.
                var isInverted = Boolean.Parse((string)parameter);

                if ((bool)value)
                {
                    visibility = isInverted ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    visibility = isInverted ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else
            {
                visibility = (bool)value ? Visibility.Visible : Visibility.Collapsed;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Visibility is never turned back into a bool, so a two-way binding through this
            // converter fails.
            throw new NotSupportedException();
        }
    }
}
