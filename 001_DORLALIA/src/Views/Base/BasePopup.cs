/*
 * Base class for popup pages that can close themselves and show a message popup from any thread,
 * returning the user's answer as a task.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.AppResources;
using DORLALIA.Views.Common;

namespace DORLALIA.Views.Base
{
    public class BasePopup : PopupPage
    {

        protected AppMessenger _messenger => App.Messenger;


        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

        protected override async Task OnAppearingAnimationEndAsync()
        {
            await base.OnAppearingAnimationEndAsync();
        }

        /// <summary>
        /// Removes this popup from the popup navigation stack. Because the method is async void,
        /// callers cannot await it, so code after a call may run before the popup is gone.
        /// </summary>
        protected virtual async void CloseMe()
        {
            await Navigation.RemovePopupPageAsync(this);
        }

        #region Popup message task
        /// <summary>
        /// This method displays a message popup to the user in order to confirm
        /// </summary>
        /// <returns>Returns true if the user tapped the OK button, or false if the user cancelled</returns>
        public Task<bool> DisplayMessagePopup(string title, string message, string okCaption, string cancelCaption)
        {
            // The completion source lets the caller await an answer that arrives later on the main
            // thread. The returned task finishes only when the message popup reports the user's
            // choice.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            // The popup is created and pushed on the main thread, where UI work has to happen, so
            // this method can be called from background threads.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                MessagePopup messageBox = new MessagePopup(title, message, okCaption, cancelCaption, MessagePopupType.Information);
                await Navigation.PushPopupAsync(messageBox);
                bool response = await messageBox.GetResponse();
                tcs.SetResult(response);
            });

            return tcs.Task;
        }

        public Task<bool> DisplayMessagePopup(string title, string message, string okCaption)
        {
            // Follows the same flow as the two-button overload, but the popup gets only an OK
            // caption and so shows a single button.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                MessagePopup messageBox = new MessagePopup(title, message, okCaption, MessagePopupType.Information);
                await Navigation.PushPopupAsync(messageBox);
                bool response = await messageBox.GetResponse();
                tcs.SetResult(response);
            });

            return tcs.Task;
        }
        #endregion
    }
}
