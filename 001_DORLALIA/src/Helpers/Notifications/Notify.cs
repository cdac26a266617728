/*
 * A static event hub: the methods wrap their inputs in DisplayAlertArgs or LogErrorArgs and raise
 * OnDisplayAlert or OnLogError with a null sender. With no subscriber nothing happens, and the
 * catches swallow exceptions, so callers never see a handler's failure.
 */
namespace DORLALIA.Helpers.Notifications
{
    public class Notify
    {
        // - THIS WOULD DEFINE THE APPLICATION BUILD TYPE
        public static Enums.BuildType BuildingFor => Enums.BuildType.AdHoc;

        public static event EventHandler<Events.DisplayAlertArgs>? OnDisplayAlert;
        public static async Task DisplayAlert(string title, string message, string okButton = "OK")
        {
            try
            {
                // The await returns control to the caller before the event fires, so a caller that
                // does not await the task carries on before the handlers run.
                await Task.Delay(1);
                Events.DisplayAlertArgs args = new() { Title = title, Message = message, OkButtonText = okButton };
                OnDisplayAlert?.Invoke(null, args);
            }
            catch (Exception) { }
        }

        public static event EventHandler<Events.LogErrorArgs?>? OnLogError;

        public static void LogError(string file, string method, Exception error, Enums.DeviceDB.DBSysLogLevel logLevel = Enums.DeviceDB.DBSysLogLevel.Error)
        {

            try
            {
                Events.LogErrorArgs args = new(file, method, error, logLevel);
                // A handler that throws stops later handlers on the same event, and the catch
                // hides that.
                OnLogError?.Invoke(null, args);
            }
            catch (Exception) { }
        }

        public static void LogError(string file, string method, string message, Enums.DeviceDB.DBSysLogLevel logLevel = Enums.DeviceDB.DBSysLogLevel.Error)
        {
            try
            {
                Events.LogErrorArgs args = new(file, method, message, logLevel);
                OnLogError?.Invoke(null, args);
            }
            catch (Exception) { }
        }
    }
}
