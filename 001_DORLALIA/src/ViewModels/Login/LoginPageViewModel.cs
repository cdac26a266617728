/*
 * Runs sign-in as a chain of steps. ProcessLogin asks the server for the user's provider. That
 * leads to either an OpenID browser flow or a request for a password, and both end in Login. Login
 * may then stop for a password change, shared-user names or a second factor before CompleteLogin
 * stores the session. No step returns its outcome; each sends a status message, and the page's
 * handlers choose the next call (LoginLegacy, ProcessSharedLogin, ProcessTwoFactorLogin). The
 * steps share _loginResult and the credentials last used, which ResetLogin clears. The public
 * steps are async void, so each catches its own exceptions and reports them as SystemError.
 */
using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient;
using Duende.IdentityModel.OidcClient.Browser;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.AppMessaging.Messages.Login;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Auth;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.Utility;
using DORLALIA.Models.Login;
using DORLALIA.Resources.Localization;
using DORLALIA.Services.Login;
using DORLALIA.ViewModels.Base;
using DORLALIA.Views.Common;

namespace DORLALIA.ViewModels.Login
{
    /// <summary>
    /// Runs the sign-in steps for LoginPage through the login service and reports the outcome of
    /// each step with an AuthStatusNotification; the page answers the Need... statuses with its
    /// popups and calls the next step.
    /// </summary>
    public class LoginPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved once, when the view model is built.
        /// </summary>
        private ILoginService _loginService = App.Resolve<ILoginService>();

        /// <summary>
        /// The password step's result, kept for the shared-name and two-factor steps that follow it.
        /// </summary>
        private LoginResultModel _loginResult;
        /// <summary>
        /// The credentials passed to the last Login call, which need not be the bound Username.
        /// CompleteLogin keeps them for biometric sign-in and falls back to this name when the
        /// server returns none.
        /// </summary>
        private string _loginUsername = string.Empty;
        private string _loginPassword = string.Empty;

        private string _username = string.Empty;
        public string Username
        {
            get => _username;
            set
            {
                // SetValue notifies about Username only when it changes. The two computed
                // properties have no field of their own, so they are notified here on every set so
                // that bindings read them again.
                SetValue(ref _username, value);
                OnPropertyChanged(nameof(UsernameIsEmail));
                OnPropertyChanged(nameof(CanLogin));
            }
        }

        private string _clientCode = string.Empty;
        public string ClientCode
        {
            get => _clientCode;
            set
            {
                SetValue(ref _clientCode, value);
                OnPropertyChanged(nameof(CanLogin));
            }
        }

        public bool UsernameIsEmail => Validators.IsValidEmail(Username);

        /// <summary>
        /// Both values must hold something other than whitespace. For example, a ClientCode of "  "
        /// leaves CanLogin false.
        /// </summary>
        public bool CanLogin => !string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(ClientCode);

        private bool _canUseBioLogin = false;
        public bool CanUseBioLogin { get => _canUseBioLogin; set => SetValue(ref _canUseBioLogin, value); }

        /// <summary>
        /// Built on each read from the localized labels and the platform's version and build
        /// strings.
        /// </summary>
        public string AppVersionString => $"{AppStrings.AppVersion} {AppInfo.VersionString} ({AppStrings.Build} {AppInfo.BuildString})";

        /// <summary>
        /// Biometric sign-in replays the credentials a password sign-in stored, so it is offered only
        /// once they are there.
        /// </summary>
        public Task CheckBiometricLoginAbility()
        {
            // Either stored value being null or empty turns the option off.
            CanUseBioLogin = !string.IsNullOrEmpty(AppSettings.Biometrics1) && !string.IsNullOrEmpty(AppSettings.Biometrics2);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks the server how this user signs in.
        /// </summary>
        public async void ProcessLogin()
        {
            try
            {
                // Checked first, so an offline device gets the connectivity message and not an
                // exception from the request.
                if (!IsConnected)
                {
                    SendStatus(AuthStatus.ConnectionError, AppStrings.ConnectivityError);
                    return;
                }

                AuthenticationDescriptionModel provider = await _loginService.GetLoginProvider(Username, ClientCode);
                // A provider type that doesn't parse, or parses to no defined member, means a
                // password account. For example, a null ProviderType fails TryParse and sends
                // NeedPassword. IsDefined is needed because TryParse also accepts numeric text
                // such as "42", which names no member. OpenID is the only type handled; any other
                // defined type ends in LoginFailed.
                if (provider == null)
                    SendStatus(AuthStatus.NoProvider, AppStrings.Login_InvalidCredentials);
                else if (!Enum.TryParse(provider.ProviderType, true, out AuthProviderType providerType) || !Enum.IsDefined(providerType))
                    SendStatus(AuthStatus.NeedPassword);
                else if (providerType == AuthProviderType.OpenID)
                    await LoginOpenID(provider);
                else
                    SendStatus(AuthStatus.LoginFailed, AppStrings.Login_AuthenticationServiceNotSupported);
            }
            catch (Exception ex)
            {
                SendStatus(AuthStatus.SystemError, ex.Message);
            }
        }

        /// <summary>
        /// The provider's sign-in in the browser (authorization code with PKCE), then the app's own
        /// sign-in with the token it gave.
        /// </summary>
        private async Task LoginOpenID(AuthenticationDescriptionModel provider)
        {
            // A missing configuration ends the flow here, before any browser is opened.
            OpenIDConfigurationModel configuration = await _loginService.GetOpenIDConfiguration(provider.MetadataAddress);
            if (configuration == null)
            {
                SendStatus(AuthStatus.OpenIDSystemException, AppStrings.Login_InvalidConfiguration);
                return;
            }

            // The scope arrives as a comma list and is sent space-separated, so "openid,profile"
            // becomes "openid profile". A missing redirect or scope falls back to SSOConstants.
            // LoadProfile false skips the user-info call after the token exchange.
            var client = new OidcClient(new OidcClientOptions
            {
                ClientId = provider.ApplicationId,
                RedirectUri = provider.RedirectUrl ?? SSOConstants.OpenIDCallback,
                Scope = (provider.Scope ?? SSOConstants.OpenIDScopes).Replace(',', ' '),
                Browser = new WebBrowserAuthenticator(),
                LoadProfile = false,
                // The provider information comes from the app's own read of the discovery document,
                // which takes no key set; this client checks no identity token signature.
                Policy = { Discovery = { RequireKeySet = false } },
                ProviderInformation = new ProviderInformation
                {
                    IssuerName = configuration.Issuer,
                    AuthorizeEndpoint = configuration.AuthorizationEndpoint,
                    TokenEndpoint = configuration.TokenEndpoint,
                    UserInfoEndpoint = configuration.UserInfoEndpoint
                }
            });
            // login_hint passes the typed username to the provider's sign-in page.
            var request = new Duende.IdentityModel.OidcClient.LoginRequest
            {
                FrontChannelExtraParameters = new Parameters { { "login_hint", Username } }
            };
            var result = await client.LoginAsync(request);

            // Cancel is tested first because a cancelled result also counts as IsError. The match
            // is on text: the result's Error must equal the enum member's name.
            if (result.Error == nameof(BrowserResultType.UserCancel))
                SendStatus(AuthStatus.OpenIDUserCanceled, AppStrings.Login_UserCanceledLogin);
            else if (result.IsError)
                SendStatus(AuthStatus.OpenIDNotAuthenticated, AppStrings.Login_ProviderAuthenticationFailed);
            else if (string.IsNullOrEmpty(result.AccessToken))
                SendStatus(AuthStatus.OpenIDNoTokenReceived, AppStrings.Login_NoTokenReceived);
            else
                Login(Username, result.AccessToken, isSso: true);
        }

        /// <summary>
        /// The password path: the bound Username with the password the page collected after it
        /// received NeedPassword.
        /// </summary>
        public void LoginLegacy(string password) => Login(Username, password);

        /// <summary>
        /// Called only after the biometric prompt succeeded: signs in with the stored credentials.
        /// </summary>
        public void PerformBiometricLogin() => Login(AppSettings.Biometrics1, AppSettings.Biometrics2);

        /// <summary>
        /// Callers can't await this method, so every outcome, failures included, reaches the page
        /// only as a status.
        /// </summary>
        private async void Login(string username, string password, bool isSso = false)
        {
            try
            {
                // Stored before the request, so a later CompleteLogin reached through the shared
                // or two-factor steps still has these credentials.
                _loginUsername = username;
                _loginPassword = password;
                _loginResult = await _loginService.Login(new LoginRequestModel(username, password, ClientCode), isSso);

                // Either an error field or a missing token counts as failure. The message falls
                // back from the server's description, to its error code, to the generic text.
                if (!string.IsNullOrEmpty(_loginResult.Error) || string.IsNullOrEmpty(_loginResult.AccessToken))
                {
                    SendStatus(AuthStatus.InvalidCredentials, _loginResult.ErrorDescription ?? _loginResult.Error ?? AppStrings.Login_InvalidCredentials);
                    return;
                }

                // The next steps call the server with this token.
                UseAccessToken(_loginResult.AccessToken);

                // The order sets the chain: a required password change comes before the shared
                // step, and the shared step comes before two-factor.
                if (_loginResult.MustChangePassword)
                    SendStatus(AuthStatus.MustChangePassword);
                else if (_loginResult.Shared)
                    SendStatus(AuthStatus.NeedShared);
                else
                    await AfterSharedStep();
            }
            catch (Exception ex)
            {
                SendStatus(AuthStatus.SystemError, ex.Message);
            }
        }

        public async void ProcessSharedLogin(string firstName, string lastName)
        {
            try
            {
                // Uses the token from the password step, so it needs _loginResult from an earlier
                // successful Login. Without one, the null access is caught and sent as
                // SystemError.
                if (await _loginService.LoginShared(firstName, lastName, ClientCode, _loginResult.AccessToken))
                    await AfterSharedStep();
                else
                    SendStatus(AuthStatus.LoginFailed, AppStrings.Login_LoginFailed);
            }
            catch (Exception ex)
            {
                SendStatus(AuthStatus.SystemError, ex.Message);
            }
        }

        public async void ProcessTwoFactorLogin(string authCode)
        {
            try
            {
                // A null result and an empty token are both treated as a wrong code.
                SecondFactorResultModel result = await _loginService.VerifyAuthCode(authCode, ClientCode, _loginResult.AccessToken);
                if (string.IsNullOrEmpty(result?.AccessToken))
                {
                    SendStatus(AuthStatus.InvalidCredentials, AppStrings.Login_UserNotAuthenticated);
                    return;
                }

                // The token and session issued after the code replace the first ones, so
                // CompleteLogin stores these.
                _loginResult.AccessToken = result.AccessToken;
                _loginResult.SessionID = result.SessionID;
                await CompleteLogin();
            }
            catch (Exception ex)
            {
                SendStatus(AuthStatus.SystemError, ex.Message);
            }
        }

        /// <summary>
        /// After this, a shared or two-factor call finds _loginResult null and ends in SystemError.
        /// </summary>
        public void ResetLogin()
        {
            _loginResult = null;
            _loginUsername = string.Empty;
            _loginPassword = string.Empty;
        }

        /// <summary>
        /// Reached either directly from Login or after a successful shared step; two-factor users
        /// stop here for the code.
        /// </summary>
        private async Task AfterSharedStep()
        {
            if (_loginResult.HasTwoFactorAuth)
                SendStatus(AuthStatus.NeedTwoFactor);
            else
                await CompleteLogin();
        }

        /// <summary>
        /// Keeps the session where the app reads it (App.AccessToken and App.ClientCode for the
        /// requests, AppSettings across starts), reads the user's details, reports Ok and leaves the
        /// page.
        /// </summary>
        private async Task CompleteLogin()
        {
            // Applied again because the two-factor step may have replaced the token since Login
            // set it.
            UseAccessToken(_loginResult.AccessToken);
            _loginService.UpdateClientCode(ClientCode);
            AppSettings.AccessToken = _loginResult.AccessToken;
            AppSettings.ClientCode = ClientCode;
            AppSettings.ClientCodeLogin = ClientCode;
            AppSettings.LastClientCode = ClientCode;
            AppSettings.UserID = _loginResult.PersonID;
            // A session id that is null or not a Guid is stored as Guid.Empty instead of failing.
            AppSettings.SessionID = Guid.TryParse(_loginResult.SessionID, out Guid sessionID) ? sessionID : Guid.Empty;
            AppSettings.ExpireDate = _loginResult.ExpiresLogin;
            AppSettings.IsShared = _loginResult.Shared;
            AppSettings.IsSSO = App.IsSSO;
            // A provider's token can't be replayed, so only a password sign-in is kept for biometrics.
            if (!App.IsSSO)
            {
                AppSettings.Biometrics1 = _loginUsername;
                AppSettings.Biometrics2 = _loginPassword;
            }

            // If this call throws, the settings above are already stored, and the caller's catch
            // sends SystemError. An empty Username from the server falls back to the name used to
            // sign in.
            AutoLoginResult user = await _loginService.PerformAutoLoginAsync(_loginResult.PersonID);
            AppSettings.Username = string.IsNullOrEmpty(user.Username) ? _loginUsername : user.Username;
            AppSettings.UserFirstName = user.UserFirstName;
            AppSettings.UserLastName = user.UserLastName;
            AppSettings.UserFullName = user.UserFullName;
            AppSettings.HasConfirmedShare = user.HasConfirmedShare;
            AppSettings.HasConfirmedTwoAuth = user.HasConfirmedTwoAuth;
            AppSettings.HasLicense = user.HasLicense;
            AppSettings.IsLoggedIn = user.IsLoggedIn;

            // Ok is sent before navigating "..", which pops the login page off the Shell stack.
            SendStatus(AuthStatus.Ok);
            await Shell.Current.GoToAsync("..");
            await WaitNotificationManager.ForceHidePleaseWait(nameof(LoginPageViewModel));
        }

        private void UseAccessToken(string accessToken)
        {
            App.AccessToken = accessToken;
            // The message carries the client code and token so the HTTP requester can be set up
            // for the next calls.
            _messenger.Send(new InitHttpRequesterCommand(ClientCode, accessToken), this);
        }

        private void SendStatus(AuthStatus status, string message = "")
        {
            // Before the first Login, or after ResetLogin, an empty LoginResultModel is sent in
            // place of null, so handlers always get a result object.
            var statusModel = new LoginStatusModel { Status = status, Message = message, LoginResult = _loginResult ?? new LoginResultModel() };
            _messenger.Send(new AuthStatusNotification(statusModel), this);
        }
    }
}
