/*
 * Shares one please-wait popup among nested operations through a counter. Each show increments
 * nestLevel and pushes a popup through Mopups only when none is up. Each hide decrements the
 * count, clamped at 0, and removes the popup when it reaches 0. The forced hide resets the count
 * and removes the popup at once. The task argument is not used here, and failures are logged
 * rather than thrown.
 */
using DORLALIA.Helpers.ErrorLog;
using Mopups.Constants;
using Mopups.Services;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui;
using System.Reflection.Metadata;

namespace DORLALIA.Views.Common
{
    public static class WaitNotificationManager
    {
        public static PleaseWaitPopup _pleaseWaitPopup = null;
        public static int nestLevel = 0;

        public async static Task ShowPleaseWait(string task, string message = null)
        {
            try
            {
                nestLevel++;

                if (_pleaseWaitPopup == null)
                {
                    // The message is used only when the popup is created; messages from later
                    // nested calls are ignored.
                    _pleaseWaitPopup = new PleaseWaitPopup(message);
                    await MopupService.Instance.PushAsync(_pleaseWaitPopup);
                }
                else
                {
                    // When a popup is already showing, no second one is pushed and the call just
                    // waits one second.
                    await Task.Delay(1000);
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }

        public async static Task HidePleaseWait(string task)
        {
            try
            {
                nestLevel--;

                if (nestLevel < 0)
                {
                    nestLevel = 0;
                }

                // The popup is removed once the count drops to 0. Two nested shows then one hide
                // leave the count at 1 and the popup stays up for the outer operation.
                if ((_pleaseWaitPopup != null) && (nestLevel == 0))
                {
                    // Removed without animation, and the field is cleared so the next show creates
                    // a fresh popup.
                    await MopupService.Instance.RemovePageAsync(_pleaseWaitPopup, false);
                    _pleaseWaitPopup = null;
                }
                else
                {
                    await Task.Delay(1000);
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }

        public async static Task ForceHidePleaseWait(string task)
        {
            try
            {
                // This also drops any outer operations still counted. Their later hides clamp at 0
                // and do nothing but wait a second.
                nestLevel = 0;

                if (_pleaseWaitPopup != null)
                {
                    await MopupService.Instance.RemovePageAsync(_pleaseWaitPopup, false);
                    _pleaseWaitPopup = null;
                }
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }
    }
}
