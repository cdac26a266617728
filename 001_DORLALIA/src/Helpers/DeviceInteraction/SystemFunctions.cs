namespace DORLALIA.Helpers.DeviceInteraction;

public static class SystemFunctions
{
    /// <summary>
    /// Vibrates for the multiplier times 100 ms.
    /// </summary>
    public static void DeviceVibrate(int vibrateTimeMultiplier = 2)
    {
        Vibration.Default.Vibrate(TimeSpan.FromMilliseconds(100 * vibrateTimeMultiplier));
    }
}
