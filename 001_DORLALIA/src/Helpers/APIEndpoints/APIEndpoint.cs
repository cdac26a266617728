/*
 * Builds request URLs from an endpoint template and a list of parameters. The template's
 * [CurrentDomain] placeholder is filled from the static ClientDomain each time Endpoint is read.
 * The fluent Set methods all go through AddParameter, which URL-encodes the value and adds or
 * overwrites the entry by name; an empty name marks a path segment. GetURL appends the path
 * segments, then the non-empty query parameters, and by default resets the list afterwards. After
 * a reset, only parameters set with a default remain.
 */
using System.Web;

namespace DORLALIA.Helpers.APIEndpoints;

public class APIEndpoint
{
    public string Endpoint
    {
        // The replacement runs on every read. With ClientDomain "d", the template
        // "[CurrentDomain]/users" reads as "d/users"; while ClientDomain is empty, the placeholder
        // simply disappears.
        get => _endpoint.Replace("[CurrentDomain]", ClientDomain);
        set => _endpoint = value;
    }

    public List<APIParameter> Parameters { get; set; } = new List<APIParameter>();

    private string _endpoint = "";

    /// <summary>
    /// Static, so setting it once affects every endpoint instance.
    /// </summary>
    public static string ClientDomain { get; set; } = "";

    public APIEndpoint()
    { }

    public APIEndpoint(string url)
    {
        Endpoint = url;
    }

    public APIEndpoint(string baseUrl, string url)
    {
        // Joins the two parts with a single slash and no trimming, so a trailing slash on baseUrl
        // yields a double slash.
        Endpoint = baseUrl + "/" + url;
    }

    private void AddParameter(string name, string value, string defaultValue = "")
    {
        // Both the value and the default are encoded here (a space becomes '+'), so callers pass
        // raw text and GetURL concatenates the stored forms unchanged.
        var encodedValue = HttpUtility.UrlEncode(value);
        var encodedDefaultValue = HttpUtility.UrlEncode(defaultValue);

        // Overwrites in place rather than adding a duplicate. Path parameters all share the empty
        // name, so at most one path segment is kept and a later path value replaces the earlier
        // one.
        foreach (var param in Parameters)
        {
            if (param.Name == name)
            {
                param.Value = encodedValue;
                param.DefaultValue = encodedDefaultValue;
                return;
            }
        }

        Parameters.Add(new APIParameter(name, encodedValue, encodedDefaultValue));
    }

    public void ResetParameters()
    {
        // Keeps only the parameters that have a default, each with its value restored to that
        // default; all other parameters are removed.
        var newList = new List<APIParameter>();

        foreach (var item in Parameters)
        {
            if (!string.IsNullOrEmpty(item.DefaultValue))
            {
                item.Value = item.DefaultValue;
                newList.Add(item);
            }
        }

        Parameters = newList;
    }

    public string GetURL(bool resetParameters = true)
    {
        var url = Endpoint;
        var firstItem = true;

        // Path segments are appended first, so they always come before the query string, whatever
        // order the setters were called in.
        foreach (var item in Parameters)
        {
            if (item.IsPathParameter)
            {
                url += "/" + item.URLFragment;
            }
        }

        foreach (var item in Parameters)
        {
            if (!item.IsPathParameter)
            {
                // Query parameters with an empty value are left out. For example, endpoint "e"
                // with path "5", a=1 and b="" gives "e/5?a=1".
                if (!string.IsNullOrEmpty(item.Value))
                {
                    if (firstItem)
                    {
                        url += "?" + item.URLFragment;
                        firstItem = false;
                    } else {
                        url += "&" + item.URLFragment;
                    }
                }
            }
        };

        // Resetting after building means the next URL starts from the defaults; pass false to
        // build again from the same parameters.
        if (resetParameters)
        {
            ResetParameters();
        }

        return url;
    }

    public void RemoveParam(string name)
    {
        // Scans from the end and stops at the first match. An entry without a value is removed
        // outright. An entry with a value is blanked, so GetURL skips it, but a later reset
        // restores it if it has a default.
        for (var i = Parameters.Count - 1; i >= 0; i--)
        {
            var entry = Parameters[i];

            if (entry.Name == name)
            {
                if (string.IsNullOrEmpty(entry.Value))
                {
                    Parameters.RemoveAt(i);
                } else {
                    entry.Value = "";
                }

                return;
            }
        }
    }

    public APIEndpoint SetDefaultParam(string name, string value)
    {
        // The value is also stored as the default, so the parameter survives every reset.
        AddParameter(name, value, value);
        
        return this;
    }

    public APIEndpoint SetDefaultParam(string name, bool value)
    {
        // Interpolating a bool gives "True" or "False", capitalised.
        AddParameter(name, $"{value}", $"{value}");

        return this;
    }

    public APIEndpoint SetDefaultParam(string name, int value)
    {
        AddParameter(name, $"{value}", $"{value}");

        return this;
    }

    public APIEndpoint SetDefaultParam(string name, long value)
    {
        AddParameter(name, $"{value}", $"{value}");

        return this;
    }

    public APIEndpoint SetDefaultParam(string name, double value)
    {
        // Interpolation uses the current culture, so some locales write a comma as the decimal
        // separator.
        AddParameter(name, $"{value}", $"{value}");

        return this;
    }

    public APIEndpoint SetDefaultParam(string name, float value)
    {
        AddParameter(name, $"{value}", $"{value}");

        return this;
    }

    public APIEndpoint SetPathParam(string value)
    {
        // Null adds nothing. An empty string still adds an empty segment, so the URL gains a
        // trailing slash.
        if (value is not null) AddParameter("", value, "");

        return this;
    }

    public APIEndpoint SetPathParam(bool value)
    {
        AddParameter("", $"{value}", "");

        return this;
    }

    public APIEndpoint SetPathParam(bool? value)
    {
        // The nullable overloads skip null entirely and leave any existing path value in place.
        if (value.HasValue)
        {
            AddParameter("", $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetPathParam(int value)
    {
        AddParameter("", $"{value}", "");

        return this;
    }

    public APIEndpoint SetPathParam(int? value)
    {
        if (value.HasValue)
        {
            AddParameter("", $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetPathParam(long value)
    {
        AddParameter("", $"{value}", "");

        return this;
    }

    public APIEndpoint SetPathParam(long? value)
    {
        if (value.HasValue)
        {
            AddParameter("", $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetPathParam(double value)
    {
        AddParameter("", $"{value}", "");

        return this;
    }

    public APIEndpoint SetPathParam(double? value)
    {
        if (value.HasValue)
        {
            AddParameter("", $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetPathParam(float value)
    {
        AddParameter("", $"{value}", "");

        return this;
    }

    public APIEndpoint SetPathParam(float? value)
    {
        if (value.HasValue)
        {
            AddParameter("", $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParam(string name, string value)
    {
        AddParameter(name, value, "");

        return this;
    }

    public APIEndpoint SetParam(string name, Guid value)
    {
        // Guid.ToString gives the hyphenated 36-character form.
        AddParameter(name, value.ToString(), "");

        return this;
    }

    public APIEndpoint SetParam(string name, DateTime value)
    {
        // DateTime.ToString follows the current culture, so the text sent depends on the device's
        // locale.
        AddParameter(name, value.ToString(), "");

        return this;
    }

    public APIEndpoint SetParam(string name, bool value)
    {
        AddParameter(name, $"{value}", "");

        return this;
    }

    public APIEndpoint SetParam(string name, int value)
    {
        AddParameter(name, $"{value}", "");

        return this;
    }

    public APIEndpoint SetParam(string name, long value)
    {
        AddParameter(name, $"{value}", "");

        return this;
    }

    public APIEndpoint SetParam(string name, double value)
    {
        AddParameter(name, $"{value}", "");

        return this;
    }

    public APIEndpoint SetParam(string name, float value)
    {
        AddParameter(name, $"{value}", "");

        return this;
    }

    public APIEndpoint SetParamIfNotEmpty(string name, string value)
    {
        // Null or empty values add nothing, unlike SetParam, which stores an empty value that
        // GetURL then leaves out.
        if (!string.IsNullOrEmpty(value))
            AddParameter(name, value, "");

        return this;
    }

    public APIEndpoint SetGreaterThanParam(string name, int value, int condition)
    {
        // The comparison is strict, so value 0 with condition 0 adds nothing.
        if (value > condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetGreaterThanParam(string name, long value, long condition)
    {
        if (value > condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetGreaterThanParam(string name, double value, double condition)
    {
        if (value > condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetGreaterThanParam(string name, float value, float condition)
    {
        if (value > condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, string value, bool condition)
    {
        // When condition is false, any earlier value of this parameter is left untouched.
        if (condition)
        {
            AddParameter(name, value, "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, bool value, bool condition)
    {
        if (condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, int value, bool condition)
    {
        if (condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, long value, bool condition)
    {
        if (condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, double value, bool condition)
    {
        if (condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }

    public APIEndpoint SetParamIf(string name, float value, bool condition)
    {
        if (condition)
        {
            AddParameter(name, $"{value}", "");
        }

        return this;
    }
}
