#if ANDROID
using Android.Runtime;
#endif
using Microsoft.Maui.Devices;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using System;
using System.Threading.Tasks;

namespace DORLALIA.Helpers.RuntimeDeviceInfo
{
    /// <summary>
    /// Device, theme and orientation helpers. Orientation and keyboard use Android APIs directly.
    /// </summary>
    public static class AppDevice
    {
        public static bool IsiOSDevice => DeviceInfo.Platform == DevicePlatform.iOS;

        public static bool IsAndroidDevice => DeviceInfo.Platform == DevicePlatform.Android;

        public static bool IsTabletDevice => DeviceInfo.Idiom == DeviceIdiom.Tablet;

        public static bool IsPhoneDevice => DeviceInfo.Idiom == DeviceIdiom.Phone;

        /// <summary>
        /// With no current Application, this reports false here while IsLightTheme reports true, so
        /// the two checks stay opposite at startup.
        /// </summary>
        public static bool IsDarkTheme =>
            Microsoft.Maui.Controls.Application.Current== null
            ? false
            : Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark;


        /// <summary>
        /// An Unspecified theme counts as light.
        /// </summary>
        public static bool IsLightTheme =>
            Microsoft.Maui.Controls.Application.Current == null
            ? true
            : Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Light || Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Unspecified;


#if ANDROID
        public static DeviceOrientation Orientation
        {
            get
            {
                var surfaceOrientation = Android.App.Application.Context.GetSystemService(Android.Content.Context.WindowService)
                    .JavaCast<Android.Views.IWindowManager>()
                    .DefaultDisplay.Rotation;
                // Rotations of 0 and 180 count as portrait; 90 and 270 count as landscape. This is
                // measured against the display's natural rotation, so on a device that is
                // landscape by default it reports the opposite.
                return (surfaceOrientation == Android.Views.SurfaceOrientation.Rotation0 || surfaceOrientation == Android.Views.SurfaceOrientation.Rotation180)
                ? DeviceOrientation.Portrait
                : DeviceOrientation.Landscape;


            }
         }
#endif




        /// <summary>
        /// Asks for the permission only if it is not already granted. Returns true only when the
        /// final status is Granted; any exception gives false.
        /// </summary>
        public async static Task<bool> IsDevicePermissionGrantedAsync<TPermission>()
            where TPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePermission, new()
            {
            Microsoft.Maui.ApplicationModel.PermissionStatus status = Microsoft.Maui.ApplicationModel.PermissionStatus.Unknown;

            try
            {
                status = await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<TPermission>();
                if (status !=  Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
                {
                    status = await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<TPermission>();
                }
            }
            catch (Exception)
            {
                status = Microsoft.Maui.ApplicationModel.PermissionStatus.Unknown;
            }

            return (status == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted);
        }

        public static void HideVirtualKeyboard()
        {
#if ANDROID
            try
            {
                var inputMethodManager = Microsoft.Maui.ApplicationModel.Platform.AppContext.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
                if (inputMethodManager != null)
                {
                    var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
                    if (activity != null)
                    {
                        var windowToken = activity.CurrentFocus?.WindowToken;
                        // A null window token is passed on when nothing has focus; any error from
                        // that is swallowed by the catch below.
                        inputMethodManager.HideSoftInputFromWindow(windowToken, 0);
                    }
                    // Focus is cleared even when the activity is null-checked separately, so the
                    // focused view does not reopen the keyboard.
                    if (activity?.Window != null) activity.Window.DecorView.ClearFocus();
                }
            }
            catch
            {
                // Nothing to do in this one.
            }
#endif
        }

    }
}
