namespace DORLALIA.Helpers.Constants;

public static class AppConstants
{
    public const string OK = "OK";

    /// <summary>
    /// Languages the app has strings for; any other device language falls back to the default.
    /// </summary>
    public static readonly string[] SupportedLocalizationCodes = { "en" };
    public const string DefaultLocalizationCode = "en";

    // Request headers and the token request's form keys
    public const string ClientCodeHeader = "clientCode";
    public const string ClientInterfaceHeader = "clientInterface";
    public const string ClientInterfaceHeaderValue = "DORLALIA Mobile";
    public const string IsSSO = "isSSO";
    public const string Username = "username";
    public const string Password = "password";
    public const string GrantType = "grant_type";

    public const string ELLETECPhoneNumber = "+1-555-0100";
}
