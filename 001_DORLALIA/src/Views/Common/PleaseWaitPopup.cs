/*
 * Shows a running activity indicator above a message, centred on the screen. It has no buttons and
 * yields no answer, so code has to close it.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Common;

/// <summary>
/// Busy indicator with a message, shown by WaitNotificationManager.
/// </summary>
public class PleaseWaitPopup : ELLETECPopupPage
{
    /// <summary>
    /// A null message falls back to the localized PleaseWait text; an empty string is shown as
    /// given.
    /// </summary>
    public PleaseWaitPopup(string message = null)
    {
        Content = new Border
        {
            BackgroundColor = AppColors.PleaseWaitBackground,
            Stroke = AppColors.PleaseWaitBorder,
            Padding = 20,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Content = new VerticalStackLayout
            {
                Spacing = 10,
                Children =
                {
                    new ActivityIndicator { IsRunning = true, Color = AppColors.PleaseWaitIndicator },
                    new ELLETECLabel { Text = message ?? AppStrings.PleaseWait, TextColor = AppColors.PleaseWaitText }
                }
            }
        };
    }
}
