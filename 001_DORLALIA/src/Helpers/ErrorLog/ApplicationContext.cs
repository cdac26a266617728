namespace DORLALIA.Helpers.ErrorLog;

/// <summary>
/// The name MainActivity gives its application context beside the error log; it holds nothing yet.
/// </summary>
public static class ApplicationContext
{
}
