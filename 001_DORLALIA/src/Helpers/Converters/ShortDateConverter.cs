/*
 * Formats a bound DateTime with the short date pattern only and drops the time; null or any other
 * type yields null rather than text.
 */
using DORLALIA.Helpers.Constants;
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters;

public class ShortDateConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        object response = null;
        if (value != null)
        {
            if (value is DateTime)
            {
                var dt = (DateTime)value;
                // The pattern is applied with the current thread culture, not the culture
                // argument.
                response = string.Format("{0}", dt.ToString(UIFormats.DateFormatShort));
            }
        }

        return response;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
