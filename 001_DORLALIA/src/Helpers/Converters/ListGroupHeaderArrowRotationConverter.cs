/*
 * Maps a bound bool to a rotation angle: true gives 180 degrees and false gives 0.
 */
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters
{
    public class ListGroupHeaderArrowRotationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; null or any other type throws.
            return (bool)value == true ? 180 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
