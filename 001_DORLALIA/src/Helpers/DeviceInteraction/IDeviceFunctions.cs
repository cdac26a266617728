/*
 * Declares the platform calls for app version and build, screen and bar sizes, safe areas, the
 * database file name, opening another app, sound, vibration and closing the app.
 */
namespace DORLALIA.Helpers.DeviceInteraction;

public interface IDeviceFunctions
{
    string GetDeviceAppVersion();
    string GetDeviceBuildNumber();
    double GetDeviceScreenHeight();
    double GetDeviceScreenWidth();
    double GetDeviceStatusBarHeight();
    double GetDeviceToolbarHeight();
    Thickness GetDeviceSafeAreas();
    string GetDeviceDBFilename();
    void OpenDeviceExternalApp(string appName, string appStoreUrl);
    void PlayDeviceDefaultNotificationSound();
    void DeviceVibrate(int vibrateTimeMultiplier = 2);
    void DeviceCloseApp();
}
