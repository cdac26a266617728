/*
 * Formats a bound DateTime as a short date and the default time joined by one space; null or
 * non-DateTime values produce null.
 */
using DORLALIA.Helpers.Constants;
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters;

public class ShortDateTimeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        object response = null;
        if (value != null)
        {
            if (value is DateTime)
            {
                var dt = (DateTime)value;
                // Both parts use the current thread culture, so the same value can render
                // differently depending on the device locale.
                response = string.Format("{0} {1}", dt.ToString(UIFormats.DateFormatShort), dt.ToString(UIFormats.DefaultTimeFormat));
            }
        }

        return response;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
