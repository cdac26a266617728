/*
 * Runs a password-change popup on a view model that holds the entries, their masking flags and
 * validation. Text changes and entry completions re-run validation, and Continue submits only when
 * CanSubmit is true, showing a wait indicator while the view model's ChangePassword runs. Success
 * or a confirmed cancel sends a PasswordChangeNotification through the messenger and closes the
 * popup. Failure shows an error and leaves it open.
 */
using DORLALIA.Helpers.AppMessaging.Messages.Login;
using DORLALIA.Resources.Controls;
using DORLALIA.Resources.Localization;
using DORLALIA.ViewModels.Login;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Login;

public partial class ChangePasswordPopup : ELLETECPopupPage
{
    /// <summary>
    /// When true, Cancel asks the user to confirm before closing.
    /// </summary>
    private bool _isRequired;
    ChangePasswordPopupViewModel _viewModel = new ChangePasswordPopupViewModel();

    public ChangePasswordPopup(bool isRequired)
    {
        _isRequired = isRequired;

        InitializeComponent();

        BindingContext = _viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // force text to recognize empty entry state
        _viewModel.HideCurrentPassword = false;
        // Each flag ends as true, so all three entries start masked whenever the popup appears.
        _viewModel.HideCurrentPassword = true;

        _viewModel.HideNewPassword = false;
        _viewModel.HideNewPassword = true;

        _viewModel.HideConfirmPassword = false;
        _viewModel.HideConfirmPassword = true;

        CurrentPasswordEntry.Focus();
    }

    private async void OnContinueClicked(object sender, EventArgs e)
    {
        _viewModel.ValidateEntries();

        if (_viewModel.CanSubmit)
        {
            await ShowPleaseWait(nameof(ChangePasswordPopup), nameof(OnContinueClicked));
            // ChangePassword is async void and not awaited, so this handler returns while the
            // request runs; ChangePassword hides the wait indicator itself.
            ChangePassword();
        }
    }

    async private void ChangePassword()
    {
        var success = await _viewModel.ChangePassword();

        // The indicator is hidden before either result message is shown.
        await HidePleaseWait(nameof(ChangePasswordPopup));

        // On failure nothing is sent, so the user can retry from the same popup.
        if (!success)
        {
            await DisplayMessagePopup
            (
                AppStrings.Title_Error, AppStrings.Error_ErrorProcessingRequest, AppStrings.Button_OK
            );
        }
        else
        {
            await DisplayMessagePopup
            (
                AppStrings.Title_PasswordChanged, AppStrings.Message_PasswordChangeSuccessful, AppStrings.Button_OK
            );

            // Listeners receive true only on this path.
            _messenger.Send<PasswordChangeNotification>
            (
                new PasswordChangeNotification(success), this
            );

            CloseMe();
        }
    }

    async private void OnCancelClicked(object sender, EventArgs e)
    {
        var okToClose = true;

        if (_isRequired)
        {
            // okToClose takes the popup's answer; when it is false the popup stays open and
            // nothing is sent.
            okToClose = await DisplayMessagePopup
            (
                AppStrings.Title_PleaseConfirm,
                AppStrings.Question_CancelPasswordChange,
                AppStrings.Button_Yes,
                AppStrings.Button_No
            );
        }

        if (okToClose)
        {
            // Cancelling always reports false, whether or not the change was required.
            _messenger.Send<PasswordChangeNotification>
            (
                new PasswordChangeNotification(false), this
            );

            CloseMe();
        }
    }

    private void OnConfirmEyeballTapped(object sender, TappedEventArgs e)
    {
        _viewModel.HideConfirmPassword = !_viewModel.HideConfirmPassword;
    }

    private void OnConfirmPasswordCompleted(object sender, EventArgs e)
    {
        _viewModel.ValidateEntries();

        if (_viewModel.CanSubmit)
        {
            // OnContinueClicked validates again before submitting.
            OnContinueClicked(sender, e);
        }
    }

    private void OnNewEyeballTapped(object sender, TappedEventArgs e)
    {
        _viewModel.HideNewPassword = !_viewModel.HideNewPassword;
    }

    private void OnNewPasswordCompleted(object sender, EventArgs e)
    {
        _viewModel.ValidateEntries();

        // Completing an entry moves focus down the chain: current, new, then confirm.
        ConfirmPasswordEntry.Focus();
    }

    private void OnCurrentEyeballTapped(object sender, TappedEventArgs e)
    {
        _viewModel.HideCurrentPassword = !_viewModel.HideCurrentPassword;
    }

    private void OnCurrentPasswordCompleted(object sender, EventArgs e)
    {
        _viewModel.ValidateEntries();

        NewPasswordEntry.Focus();
    }

    private void OnSomethingChanged(object sender, TextChangedEventArgs e)
    {
        // Re-validating on every keystroke keeps CanSubmit current.
        _viewModel.ValidateEntries();
    }
}
