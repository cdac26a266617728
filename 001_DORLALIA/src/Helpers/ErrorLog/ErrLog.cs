using DORLALIA.Helpers.Notifications;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace DORLALIA.Helpers.ErrorLog
{
    /// <summary>
    /// Shared error logging; alert display is gated by SuppressAlerts, logOnly and build type.
    /// </summary>
    public static class ErrLog
    {
        /// <summary>
        /// When true, the caller-info Log overload only logs and never shows alerts.
        /// </summary>
        public static bool SuppressAlerts { get; set; }

        public static void Log(string file, string method, System.Exception ex)
        {
            DORLALIA.Helpers.Notifications.Notify.LogError(file, method, ex, DORLALIA.Helpers.Enums.DeviceDB.DBSysLogLevel.Error);

            // Only one level of inner exception is logged; deeper causes are not walked.
            if (ex.InnerException != null)
            {
                DORLALIA.Helpers.Notifications.Notify.LogError(file, method, ex.InnerException, DORLALIA.Helpers.Enums.DeviceDB.DBSysLogLevel.Error);
            }
        }

        /// <summary>
        /// Application wide exception display. By default will be displayed to the user and logged. 
        /// If logOnly is set to true, exception will be logged only not displayed to the user.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="file"></param>
        /// <param name="method"></param>
        /// <param name="logOnly"></param>
        public static async void Log(this Exception ex, [CallerFilePath] string file = "", [CallerMemberName] string method = "", bool logOnly = false)
        {
            // Exception message
            if (!logOnly && !SuppressAlerts)
            {
                // Alert is awaited before logging, so the log entry waits until the user dismisses
                // it.
                await DisplayException("EXCEPTION", $"{file} {method}: {ex.Message}");
            }

            DORLALIA.Helpers.Notifications.Notify.LogError(file, method, ex, DORLALIA.Helpers.Enums.DeviceDB.DBSysLogLevel.Error);

            // Inner exception if there is one
            if (ex.InnerException != null)
            {
                if (!logOnly && !SuppressAlerts)
                {
                    await DisplayException("INNER EXCEPTION", $"{file} {method}: {ex.InnerException.Message}");
                }
                DORLALIA.Helpers.Notifications.Notify.LogError(file, method, ex.InnerException, DORLALIA.Helpers.Enums.DeviceDB.DBSysLogLevel.Error);
            }
        }

        /// <summary>
        /// Alerts are skipped in Release builds; the message is still logged by the caller.
        /// </summary>
        public static async Task DisplayException(string title, string message)
        {
            // Yields once so the alert is shown after the current synchronous work returns.
            await Task.Delay(1);
            if (DORLALIA.Helpers.Notifications.Notify.BuildingFor != Helpers.Enums.BuildType.Release)
                await DORLALIA.Helpers.Notifications.Notify.DisplayAlert(title, message, "OK");
        }

        public static void Log(string file, string method, string message)
        {
            DORLALIA.Helpers.Notifications.Notify.LogError(file, method, message, DORLALIA.Helpers.Enums.DeviceDB.DBSysLogLevel.Error);
        }
    }
}
