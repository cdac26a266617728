/*
 * Gives every page the app background colour, along with helpers for message popups and toasts.
 * The two-button popup passes App's answer straight through. The one-button form awaits a plain
 * alert and then always reports true. Toasts use the long duration and 14-point text.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Views.Base
{
    public class BaseContentPage : ContentPage
    {
        protected AppMessenger _messenger { get { return AppMessenger.Shared; } }

        public BaseContentPage()
        {
            BackgroundColor = AppColors.AppBackground;
        }

        public Task<bool> DisplayMessagePopup(string title, string message,
                                                        string okCaption, string cancelCaption)
        {
            return App.DisplayMessagePopup(title, message, okCaption, cancelCaption);
        }

        public async Task<bool> DisplayMessagePopup(string title, string message, string okCaption)
        {
            await App.DisplayAlert(title, message, okCaption);
            return true;
        }

        /// <summary>
        /// Because this is async void, callers can't await the toast or catch its exceptions.
        /// </summary>
        public async void ShowToast(string toastText)
        {
            ToastDuration duration = ToastDuration.Long;
            double fontSize = 14;
            var toast = Toast.Make(toastText, duration, fontSize);
            await toast.Show();
        }
    }
}
