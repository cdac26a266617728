/*
 * Reuses MessagePopup's layout and button factory with SaveDataResponse as the answer type. A tap
 * removes the popup and completes GetResponse's task with Yes, No or Cancel.
 */
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Common;

/// <summary>
/// Asks whether to save changes before leaving: Yes, No or Cancel.
/// </summary>
public class SaveChangesPopup : ELLETECPopupPage
{
    /// <summary>
    /// Only the first tap sets the answer; later taps leave it unchanged.
    /// </summary>
    private readonly TaskCompletionSource<SaveDataResponse> _response = new();

    public SaveChangesPopup()
    {
        Content = MessagePopup.CreateLayout(AppStrings.Title_PleaseConfirm, AppStrings.Question_AskSaveChanges, AppColors.PopupBorder,
        [
            MessagePopup.CreateButton(this, AppStrings.Button_Yes, _response, SaveDataResponse.Yes),
            MessagePopup.CreateButton(this, AppStrings.Button_No, _response, SaveDataResponse.No),
            MessagePopup.CreateButton(this, AppStrings.Button_Cancel, _response, SaveDataResponse.Cancel)
        ]);
    }

    public Task<SaveDataResponse> GetResponse() => _response.Task;
}
