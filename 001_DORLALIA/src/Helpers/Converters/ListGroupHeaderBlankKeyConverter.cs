/*
 * Passes a group key string through for display, except that the placeholder key "(blank)" and any
 * null or non-string value become an empty string.
 */
using DORLALIA.Helpers.ErrorLog;
using System;
using System.Globalization;

namespace DORLALIA.Helpers.Converters;

public class ListGroupHeaderBlankKeyConverter : IValueConverter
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
                    // The match is exact and case-sensitive, so "(Blank)" or " (blank)" is still
                    // shown as it is.
                    if ((string)value != "(blank)") response = (string)value;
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
