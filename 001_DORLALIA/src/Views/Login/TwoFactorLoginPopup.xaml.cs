/*
 * Collects a two-factor access code in a popup and passes it on through the messenger as a
 * LoginTwoFactorNotification. Continue sends the entered code and closes the popup. Every
 * disappearance also sends a notification with an empty code. Tapping the background or pressing
 * back does not close it.
 */
using DORLALIA.Helpers.AppMessaging.Messages.Login;
using DORLALIA.Helpers.Constants;
using DORLALIA.Resources.Localization;
using DORLALIA.Views.Base;

namespace DORLALIA.Views.Login;

public partial class TwoFactorLoginPopup : ELLETECPopupPage
{
    private bool _hidePassword = true;
    private string _accessCode = string.Empty;

    //============================================================
    public TwoFactorLoginPopup()
    {
        CloseWhenBackgroundIsClicked = false;
        // Set before InitializeComponent so the XAML bindings resolve against this popup's own
        // properties.
        BindingContext = this;
        InitializeComponent();
    }

    public ImageSource EyeballSource => HidePassword ? AppImages.Eyeball : AppImages.Eyeslash;

    public bool HidePassword
    {
        get => _hidePassword;
        set
        {
            SetValue(ref _hidePassword, value);
            // EyeballSource is computed from HidePassword, so its change must be raised by hand
            // for the icon to refresh.
            OnPropertyChanged(nameof(EyeballSource));
        }
    }

    public string AccessCode
    {
        get => _accessCode;
        set => SetValue(ref _accessCode, value);
    }

    //============================================================

    protected override void OnAppearing()
    {
        base.OnAppearing();
        CodeEntry.Focus();
    }

    //============================================================
    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back press, so the popup stays open and only the buttons
        // close it.
        return true;
    }

    //============================================================
    protected override void OnDisappearing()
    {
        // On Cancel this empty code is the only notification sent; after Continue it follows the
        // one carrying the entered code.
        _messenger.Send(new LoginTwoFactorNotification(""), this);
        base.OnDisappearing();
    }

    //============================================================
    private void OnEyeballTapped(object sender, EventArgs e)
    {
        HidePassword = !HidePassword;
    }

    //============================================================
    private void OnCancelButtonClicked(object sender, EventArgs e)
    {
        CloseMe();
    }

    //============================================================
    private async void OnContinueButtonClicked(object sender, EventArgs e)
    {
        // A null or empty code shows an error and leaves the popup open with nothing sent.
        if (string.IsNullOrEmpty(AccessCode))
            await DisplayMessagePopup(AppStrings.Title_Error, AppStrings.Error_AuthenticationCodeIsRequired, AppStrings.Button_OK);
        else
        {
            _messenger.Send(new LoginTwoFactorNotification(AccessCode), this);
            CloseMe();
        }
    }

    //============================================================
    private void OnPasswordCompleted(object sender, EventArgs e)
    {
        // Completing the entry takes the same path as Continue, including the empty-code check.
        OnContinueButtonClicked(sender, e);
    }
}
