namespace DORLALIA.Helpers.DeviceInteraction;

public static class SystemFunctions
{
    /// <summary>
    /// Vibrates for the multiplier times 100 ms.
    /// </summary>
    public static void DeviceVibrate(int vibrateTimeMultiplayer = 2)
    {
        Vibration.Default.Vibrate(TimeSpan.FromMilliseconds(100 * vibrateTimeMultiplayer));
    }
}
