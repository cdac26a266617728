/*
 * Converts a group key string that holds a date into a long-day date heading for list section
 * headers, and falls back to an empty string whenever the key is missing, is not a string, or
 * cannot be parsed.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.ErrorLog;
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters;

public class ListDateHeaderKeyConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        string response = string.Empty;

        try
        {
            if (value != null)
            {
                if (value is string)
                {
                    // Parsing follows the current culture, so a key it cannot read leaves the
                    // heading empty.
                    if (DateTime.TryParse(value as string, out DateTime result))
                    {
                        response = result.ToString(UIFormats.DateFormatLongDay);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            response = string.Empty;
            ErrLog.Log(ex);
        }

        return response;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
