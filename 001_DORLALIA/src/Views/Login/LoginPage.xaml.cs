/*
 * Code-behind for the login screen: it starts either a biometric or a credential login, then
 * reacts to the authentication results the view model sends back over the messenger. Each attempt
 * registers for AuthStatusNotification just before calling the view model, and the handler
 * unregisters as soon as one arrives. Depending on the status, the handler either finishes by
 * checking location permission or opens a follow-up popup for a password, shared user names, a
 * two-factor code or a password change. Each popup answers with its own message: an entered value
 * re-registers for the status and calls the matching view model method, while an empty answer
 * resets the login. UI work after a result is queued with MainThread.BeginInvokeOnMainThread.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Mopups.Services;
using Plugin.Maui.Biometric;
using DORLALIA.Helpers.AppMessaging.Messages.Login;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Common;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Resources.Styles.Login;
using DORLALIA.ViewModels.Login;
using DORLALIA.Views.Base;
using DORLALIA.Resources.Localization;

namespace DORLALIA.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ELLETECContentPage
    {
        #region Private Variables / Properties

        /// <summary>
        /// Serves as the binding context and as the source of the login state (CanLogin,
        /// CanUseBioLogin, Username) that the handlers read and the login methods they call.
        /// </summary>
        private LoginPageViewModel _viewModel;

        /// <summary>
        /// AuthenticateBiometrics only ever returns OK or Fail, and Invalid is just its starting
        /// value.
        /// </summary>
        private enum BioLoginStatus : int { Invalid = 0, OK, Cancel, Fail }

        #endregion

        #region Constructor(s)

        public LoginPage()
        {
            _titleLabel.HorizontalOptions = LayoutOptions.Center;
            _viewModel = new LoginPageViewModel();
            // The binding context is assigned before InitializeComponent, so the bindings built
            // from the XAML find the view model already in place.
            BindingContext = _viewModel;
            InitializeComponent();
        }

        #endregion

        #region Lifecycle Methods

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Refreshes what the view model knows about biometric login, which
            // OnLoginButtonClicked later reads through CanUseBioLogin.
            await _viewModel.CheckBiometricLoginAbility();

            Microsoft.Maui.Controls.Application app = Microsoft.Maui.Controls.Application.Current;
            if (app != null)
            {
                // Sets the application's Android soft-keyboard mode to pan rather than resize, and
                // reapplies it each time this page appears.
                app.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Pan);
            }
        }

        #endregion

        #region Event Handlers

        private void OnBioLoginTapped(object? sender, TappedEventArgs e) { }

        private async void OnCallELLETECTapped(object? sender, TappedEventArgs e)
        {
            await PhoneHelper.TryDialNumberAsync(AppConstants.ELLETECPhoneNumber);
        }

        private async void OnWorkOfflineButtonClicked(object? sender, EventArgs e)
        {
            await DisplayMessagePopup(AppStrings.AppName, "Work offline not supported at this time.", AppStrings.Button_OK);
        }

        private async void OnForgotLoginTapped(object? sender, EventArgs e)
        {
            // The username is passed as an email prefill only when the view model reports it is an
            // email; otherwise the popup gets an empty string along with the client code.
            string email = (_viewModel.UsernameIsEmail ? _viewModel.Username : string.Empty);
            await ShowPopup(new ForgotCredentialsPopup(email, _viewModel.ClientCode), true);
        }

        private void OnLoginButtonClicked(object? sender, EventArgs e)
        {
            // When CanLogin is false, neither the button nor the return key in the client code
            // field does anything.
            if (_viewModel.CanLogin)
            {
                if (_viewModel.CanUseBioLogin)
                {
                    BiometricLogin();
                }
                else
                {
                    Login();
                }
            }
        }

        #region Login Methods

        private void Login()
        {
            // Registration must come before ProcessLogin so the resulting status is caught; the
            // handler unregisters on arrival, so every new attempt registers again.
            _messenger.Register<AuthStatusNotification>(this, OnAuthStatusNotification);
            _viewModel.ProcessLogin();
        }

        private async void BiometricLogin()
        {
            BioLoginStatus bioStatus = await AuthenticateBiometrics();
            // Only OK continues with biometric login. Any other result, including a user cancel,
            // shows the failure message and then falls back to the credential path through Login.
            if (bioStatus == BioLoginStatus.OK)
            {

                _messenger.Register<AuthStatusNotification>(this, OnAuthStatusNotification);
                await ShowPleaseWait(nameof(LoginPage), nameof(BiometricLogin));
                _viewModel.PerformBiometricLogin();
            }
            else
            {
                await DisplayMessagePopup(AppStrings.Title_LoginFailed, AppStrings.Error_BioLoginFailed, AppStrings.Button_OK);
                await ShowPleaseWait(nameof(LoginPage), nameof(BiometricLogin));
                Login();
            }
        }

        private async Task<BioLoginStatus> AuthenticateBiometrics()
        {
            BioLoginStatus bioStatus = BioLoginStatus.Invalid;

            try
            {
                AuthenticationResponse result = await BiometricAuthenticationService.Default.AuthenticateAsync(
                new AuthenticationRequest()
                {
                    Title = AppStrings.Title_BiometricLogin,
                    NegativeText = AppStrings.Button_Cancel
                }
                );
                // Every non-Success status, such as a cancel or a lockout, is mapped to Fail.
                if (result.Status == BiometricResponseStatus.Success)
                {
                    bioStatus = BioLoginStatus.OK;
                }
                else
                {
                    bioStatus = BioLoginStatus.Fail;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the biometric service are logged and treated as Fail, so
                // BiometricLogin falls back to credential login instead of stopping.
                ErrLog.Log(e);
                bioStatus = BioLoginStatus.Fail;
            }
            return bioStatus;
        }


        #endregion


        #region Keyboard Navigation

        private void OnUsernameCompleted(object? sender, EventArgs e)
        {
            // Focus moves on to the client code only once a username has been typed.
            if (!string.IsNullOrEmpty(UsernameEntry.Text))
            {
                ClientCodeEntry.Focus();
            }
        }

        private void OnClientCodeFocused(object? sender, FocusEventArgs e)
        {
            // Sends focus back to the username whenever the client code field is focused while the
            // username is still empty.
            if (string.IsNullOrEmpty(UsernameEntry.Text))
            {
                UsernameEntry.Focus();
            }
        }

        private void OnClientCodeCompleted(object? sender, EventArgs e)
        {
            // Pressing return in the client code field behaves like the login button, including
            // its CanLogin check.
            OnLoginButtonClicked(sender, e);
        }

        #endregion

        #endregion

        #region Handling Login Responses

        private async void OnAuthStatusNotification(object? recipient, AuthStatusNotification n)
        {
            // Unregistering first means each registration handles exactly one status; the
            // follow-up flows register again before calling the view model.
            _messenger.Unregister<AuthStatusNotification>(this);
            switch (n.StatusModel.Status)
            {
                case AuthStatus.Ok:
                    await ShowPleaseWait(nameof(LoginPage), nameof(OnAuthStatusNotification));
                    // On success, this method only checks the when-in-use location permission and
                    // requests it if it has not been granted.
                    PermissionStatus fgStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                    if (fgStatus != PermissionStatus.Granted)
                    {
                        await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                    }
                    break;
                case AuthStatus.InvalidCredentials:
                    await HidePleaseWait(nameof(LoginPage));
                    ShowLoginError(AppStrings.Login_AccessDenied, n.StatusModel.Message);
                    break;
                case AuthStatus.MustChangePassword:
                    await HidePleaseWait(nameof(LoginPage));
                    ShowChangePasswordPopup();
                    break;
                case AuthStatus.NeedPassword:
                    await HidePleaseWait(nameof(LoginPage));
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ShowPasswordPopup();
                    });
                    break;
                case AuthStatus.NeedShared:
                    await HidePleaseWait(nameof(LoginPage));
                    ShowSharedPopup();
                    break;
                case AuthStatus.NeedTwoFactor:
                    await HidePleaseWait(nameof(LoginPage));
                    ShowTwoFactorPopup();
                    break;
                // These cases do not hide the wait indicator here, because ShowLoginError hides it
                // inside its main-thread callback.
                case AuthStatus.OktaUserCanceled:
                    ShowLoginError(AppStrings.AppName, AppStrings.Login_CanceledByUser);
                    break;
                case AuthStatus.SystemError:
                    ShowLoginError(AppStrings.Title_SystemError, n.StatusModel.Message);
                    break;
                default:
                    ShowLoginError(AppStrings.Title_LoginFailed, n.StatusModel.Message);
                    break;

            }
        }

        #region Login Errors

        private void ShowLoginError(string title, string message)
        {
            // The order is hide, show the message, then reset; ResetLogin is only queued after the
            // message popup's task completes.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await HidePleaseWait(nameof(LoginPage));
                await DisplayMessagePopup(title, message, AppStrings.Button_OK);
                ResetLogin();
            });
        }

        #endregion

        #region Login Status Popups

        private void ResetLogin()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // All open popups are popped before the view model is reset, so no follow-up popup
                // stays on screen over a reset form.
                await MopupService.Instance.PopAllAsync(true);
                _viewModel.ResetLogin();
            });
        }

        private async void ShowChangePasswordPopup()
        {
            await HidePleaseWait(nameof(LoginPage));
            // Registered before the popup is queued, so the answer always has a listener.
            _messenger.Register<PasswordChangeNotification>(this, OnPasswordChangeNotification);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Marks the user as logged out and moves ExpireDate ten days before the current
                // local time, so it is already in the past while the password is being changed.
                AppSettings.IsLoggedIn = false;
                AppSettings.ExpireDate = DateTime.Now.AddDays(-10);
                await ShowPopup(new ChangePasswordPopup(true), true);
            });
        }

        private async void OnPasswordChangeNotification(object sender, PasswordChangeNotification n)
        {
            _messenger.Unregister<PasswordChangeNotification>(this);
            // The confirmation appears only when the password was actually changed; the login is
            // reset in both cases.
            if (n.WasChanged)
            {
                await DisplayMessagePopup(AppStrings.AppName, AppStrings.Login_PasswordChangedMessage, AppStrings.Button_OK);
            }
            ResetLogin();
        }

        private async void ShowPasswordPopup()
        {
            PasswordEntryPopup passwordPopup = new PasswordEntryPopup();
            // The handler captures passwordPopup, so it has to be registered before the popup is shown,
            // or a quick answer could arrive with no listener.
            _messenger.Register<LoginPasswordNotification>(this, async (r, n) =>
            {
                // Only answers from this popup instance are handled; a message from any other
                // sender is ignored and leaves the registration in place.
                if (n.Sender == passwordPopup)
                {
                    _messenger.Unregister<LoginPasswordNotification>(this);
                    if (n.SomethingEntered)
                    {
                        _messenger.Register<AuthStatusNotification>(this, OnAuthStatusNotification);
                        await ShowPleaseWait(nameof(LoginPage), nameof(ShowPasswordPopup));
                        // The entered password goes to LoginLegacy, whose result comes back
                        // through OnAuthStatusNotification.
                        _viewModel.LoginLegacy(n.ValueEntered);
                    }
                    else
                    {
                        ResetLogin();
                    }
                }
            });
            await ShowPopup(passwordPopup, true);
        }

        private async void ShowSharedPopup()
        {
            // As with the other popups, the handler is registered before the popup is queued.
            _messenger.Register<LoginSharedNotification>(this, OnLoginSharedNotification);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await ShowPopup(new SharedLoginPopup(), true);
                // The wait indicator is hidden only after the popup has been shown.
                await HidePleaseWait(nameof(LoginPage));
            });
        }

        private void OnLoginSharedNotification(object sender, LoginSharedNotification n)
        {
            _messenger.Unregister<LoginSharedNotification>(this);
            // An empty answer abandons the shared login and resets the form.
            if (n.SomethingEntered)
            {
                _messenger.Register<AuthStatusNotification>(this, OnAuthStatusNotification);
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await ShowPleaseWait(nameof(LoginPage), nameof(OnLoginSharedNotification));
                    // The first and last names from the popup are passed to ProcessSharedLogin,
                    // and its status is handled by the AuthStatusNotification registered above.
                    _viewModel.ProcessSharedLogin(n.FirstName, n.LastName);
                });
            }
            else
            {
                ResetLogin();
            }
        }

        private void ShowTwoFactorPopup()
        {
            _messenger.Register<LoginTwoFactorNotification>(this, OnLoginTwoFactorNotification);
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                await ShowPopup(new TwoFactorLoginPopup(), true);
                // This follows the same order as the shared popup: the popup is shown first, then
                // the wait indicator is hidden.
                await HidePleaseWait(nameof(LoginPage));
            });
        }

        private void OnLoginTwoFactorNotification(object sender, LoginTwoFactorNotification n)
        {
            _messenger.Unregister<LoginTwoFactorNotification>(this);
            if (n.SomethingEntered)
            {
                _messenger.Register<AuthStatusNotification>(this, OnAuthStatusNotification);
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await ShowPleaseWait(nameof(LoginPage), nameof(OnLoginTwoFactorNotification));
                    // The entered code goes to ProcessTwoFactorLogin; if it is rejected, the
                    // resulting status leads back through OnAuthStatusNotification.
                    _viewModel.ProcessTwoFactorLogin(n.ValueEntered);
                });
            }
            else
            {
                ResetLogin();
            }
        }

        #endregion

        #endregion
    }
}
