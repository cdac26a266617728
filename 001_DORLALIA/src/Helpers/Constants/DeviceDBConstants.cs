namespace DORLALIA.Helpers.Constants;

public static class DeviceDBConstants
{
    public static string DeviceDBFilename { get; set; } = string.Empty;

    /// <summary>
    /// The database lives in the app's private data folder.
    /// </summary>
    public static string DatabasePath => Path.Combine(FileSystem.AppDataDirectory, DeviceDBFilename);
}
