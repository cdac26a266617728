/*
 * Returns the second field of a pipe-delimited group key string, or empty text when there is no
 * second field.
 */
using DORLALIA.Helpers.ErrorLog;
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters;

public class SortedGroupHeaderKeyConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        string response = string.Empty;

        try
        {
            var keyString = (string)value;
            var keys = keyString.Split("|");
            // "a|b|c" gives "b" and "a" gives empty text; null or non-string input throws, is
            // logged, and also yields empty text.
            if (keys.Length > 1)
            {
                response = keys[1];
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }
        return response;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
