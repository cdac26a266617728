/*
 * Builds a message popup in code and turns a button tap into the result of a task. Each button
 * removes the popup through Mopups and then completes the shared TaskCompletionSource with that
 * button's value. CreateButton and CreateLayout are internal so that other popups, such as
 * SaveChangesPopup, get the same look with their own answer type.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Resources.Controls;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Common;

/// <summary>
/// A message with an OK button and, when a cancel caption is given, a cancel button. GetResponse
/// completes when one is tapped: true for OK.
/// </summary>
public class MessagePopup : ELLETECPopupPage
{
    /// <summary>
    /// GetResponse hands out this task, so a caller can push the popup and then await the answer.
    /// </summary>
    private readonly TaskCompletionSource<bool> _response = new();

    public MessagePopup(string title, string message, string okCaption, MessagePopupType popupType)
        : this(title, message, okCaption, null, popupType)
    {
    }

    public MessagePopup(string title, string message, string okCaption, string cancelCaption, MessagePopupType popupType)
    {
        // OK always comes first. The cancel button is added only for a non-empty caption, so null
        // or "" gives a single-button popup.
        var buttons = new List<View> { CreateButton(this, okCaption, _response, true) };
        if (!string.IsNullOrEmpty(cancelCaption))
            buttons.Add(CreateButton(this, cancelCaption, _response, false));
        // Only the Error type changes the border, to the error color.
        Content = CreateLayout(title, message, popupType == MessagePopupType.Error ? AppColors.ErrorText : AppColors.PopupBorder, buttons);
    }

    public Task<bool> GetResponse() => _response.Task;

    /// <summary>
    /// A button that closes the popup and answers with its response.
    /// </summary>
    internal static ELLETECButton CreateButton<T>(ELLETECPopupPage popup, string caption, TaskCompletionSource<T> answer, T response)
    {
        var button = new ELLETECButton { Text = caption };
        button.Clicked += async (s, e) =>
        {
            // The popup is removed before the answer is set, so an awaiting caller resumes with
            // the popup already gone.
            await Mopups.Services.MopupService.Instance.RemovePageAsync(popup);
            // TrySetResult makes a later tap harmless: only the first answer counts, and a second
            // does not throw.
            answer.TrySetResult(response);
        };
        return button;
    }

    internal static View CreateLayout(string title, string message, Color stroke, IEnumerable<View> buttons)
    {
        var buttonRow = new HorizontalStackLayout { Spacing = 10, HorizontalOptions = LayoutOptions.Center };
        foreach (var button in buttons)
            buttonRow.Children.Add(button);

        return new Border
        {
            BackgroundColor = AppColors.PopupBackground,
            Stroke = stroke,
            Padding = 20,
            Margin = 20,
            VerticalOptions = LayoutOptions.Center,
            Content = new VerticalStackLayout
            {
                Spacing = 10,
                Children =
                {
                    new ELLETECLabel { Text = title, FontAttributes = FontAttributes.Bold, TextColor = AppColors.PopupTitleText },
                    new ELLETECLabel { Text = message, TextColor = AppColors.AppText },
                    buttonRow
                }
            }
        };
    }
}
