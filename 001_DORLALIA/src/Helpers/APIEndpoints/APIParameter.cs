/*
 * Holds one URL parameter for APIEndpoint. An empty Name marks a path segment, which renders as
 * the bare Value; a named parameter renders as Name=Value. Values are stored as given, and
 * APIEndpoint encodes them before storing.
 */
namespace DORLALIA.Helpers.APIEndpoints;

public class APIParameter
{
    public string Name { get; set; } = "";

    public string Value { get; set; } = "";

    public string DefaultValue { get; set; } = "";

    public bool IsPathParameter { get => String.IsNullOrEmpty(Name); }

    public string URLFragment
    {
        get
        {
            if (IsPathParameter)
            {
                return Value;
            }
            else
            {
                return Name + "=" + Value;
            }
        }
    }

    public APIParameter()
    { }

    public APIParameter(string name, string value, string defaultValue = "")
    {
        Name = name;
        Value = value;
        DefaultValue = defaultValue;
    }
}
