/*
 * Client side of the login flow: most methods build an HTTP request to a server endpoint, send it
 * and turn the reply into a model, a flag or a result object. Some calls go through the inherited
 * _httpRequester, others build a fresh HttpRequester with an explicit client code and token, and
 * Login and GetOpenIDConfiguration use a raw HttpClient. Most methods catch and log exceptions and
 * return an empty or failed result instead of throwing, but RetrieveCredentials,
 * PerformAutoLoginAsync and VerifyAuthCode have no catch. Login, PerformAutoLoginAsync and
 * UpdateClientCode also write shared App state (IsSSO, ClientCode, ClientCodeLogin).
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using CommunityToolkit.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Mopups.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DORLALIA.Helpers.AppMessaging.Messages.Common;
using DORLALIA.Helpers.Constants;
using DORLALIA.Helpers.Extensions;
using DORLALIA.Models.Login;
using DORLALIA.Models.Person;
using DORLALIA.Services.Person;

namespace DORLALIA.Services.Login
{
    public class LoginService : ELLETEC.Services.BaseService, ILoginService
    {
        #region Common services
        /// <summary>
        /// Person lookups used only by PerformAutoLoginAsync to fill in the auto-login result.
        /// </summary>
        private IPersonService _personnelService;
        public LoginService()
        {
            // Resolved from the app container at construction, so IPersonService must be
            // registered before a LoginService is created.
            _personnelService = App.Resolve<IPersonService>();
        }
        #endregion

        #region Change Password

        /// <summary>
        /// Posts the current and new password through the inherited _httpRequester and returns the
        /// server's ResultObject as it comes back; only when the call throws is the error logged
        /// and a failed ResultObject with the message "Change Password Error" returned.
        /// </summary>
        public async Task<ResultObject> ChangePassword(string oldPassword, string newPassword)
        {
            try
            {
                var data = new
                {
                    CurrentPassword = oldPassword,
                    NewPassword = newPassword
                };

                var url = ServiceEndpointUrls.ChangePassword.GetURL();
                ResultObject response = await _httpRequester.PostAsync<ResultObject>(url, data);
                return response;
            }
            catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return new ResultObject(false, "Change Password Error", null);
        }

        #endregion

        #region Login       

        /// <summary>
        /// Reads one scalar from the discovery document; a missing key or a value that cannot
        /// convert to T is swallowed and yields default(T), so an absent boolean reads as false and
        /// an absent string as null.
        /// </summary>
        private T GetOpenIDConfigValue<T>(JObject source, string key)
        {
            T retval;
            retval = default(T);
            try
            {
                retval = source[key].Value<T>();
            }
            catch (Exception)
            {
                retval = default(T);
            }
            return retval;
        }

        /// <summary>
        /// List counterpart of GetOpenIDConfigValue: returns the values under key, or null rather
        /// than an empty sequence when reading them throws, so callers must null-check each list
        /// property.
        /// </summary>
        private System.Collections.Generic.IEnumerable<T> GetOpenIDConfigList<T>(JObject source, string key)
        {
            System.Collections.Generic.IEnumerable<T> retval = null;
            try
            {
                retval = source[key].Values<T>();
            }
            catch (Exception)
            {
                retval = null;
            }
            return retval;
        }

        /// <summary>
        /// Downloads the OpenID discovery JSON from metaDataUrl and copies each known key into an
        /// OpenIDConfigurationModel; keys absent from the document keep default values rather than
        /// failing the whole call.
        /// </summary>
        public async Task<OpenIDConfigurationModel> GetOpenIDConfiguration(string metaDataUrl)
        {
            var config = new OpenIDConfigurationModel();
            var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, metaDataUrl);
            string content = "";
            try
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));

                // The status code is not checked; an error body that is not a JSON object makes
                // the parse or the JObject cast throw, which lands in the catch and returns null.
                HttpResponseMessage response = await client.SendAsync(request);
                content = await response.Content.ReadAsStringAsync();
                // Newlines are removed before parsing; the resulting JObject is the single source
                // that every helper read below indexes into.
                content = content.Replace("\n", "");
                JObject jsonData = (JObject)JsonConvert.DeserializeObject(content);
                config.Issuer = GetOpenIDConfigValue<string>(jsonData, "issuer");
                config.AuthorizationEndpoint = GetOpenIDConfigValue<string>(jsonData, "authorization_endpoint");
                config.TokenEndpoint = GetOpenIDConfigValue<string>(jsonData, "token_endpoint");
                config.RevocationEndpoint = GetOpenIDConfigValue<string>(jsonData, "revocation_endpoint");
                config.UserInfoEndpoint = GetOpenIDConfigValue<string>(jsonData, "userinfo_endpoint");
                config.IntrospectionEndpoint = GetOpenIDConfigValue<string>(jsonData, "introspection_endpoint");
                config.JwksUrl = GetOpenIDConfigValue<string>(jsonData, "jwks_uri");
                config.RegistrationEndpoint = GetOpenIDConfigValue<string>(jsonData, "registration_endpoint");
                config.PingRevokedSrisEndpoint = GetOpenIDConfigValue<string>(jsonData, "ping_revoked_sris_endpoint");
                config.PingSessionManagementSrisEndpoint = GetOpenIDConfigValue<string>(jsonData, "ping_session_management_sris_endpoint");
                config.PingEndSessionEndpoint = GetOpenIDConfigValue<string>(jsonData, "ping_end_session_endpoint");
                config.DeviceAuthorizationEndpoint = GetOpenIDConfigValue<string>(jsonData, "device_authorization_endpoint");
                config.ScopesSupported = GetOpenIDConfigList<string>(jsonData, "scopes_supported");
                config.ClaimsSupported = GetOpenIDConfigList<string>(jsonData, "claims_supported");
                config.ResponseTypesSupported = GetOpenIDConfigList<string>(jsonData, "response_types_supported");
                config.ResponseModesSupported = GetOpenIDConfigList<string>(jsonData, "response_modes_supported");
                config.GrantTypesSupported = GetOpenIDConfigList<string>(jsonData, "grant_types_supported");
                config.SubjectTypesSupported = GetOpenIDConfigList<string>(jsonData, "subject_types_supported");
                config.EndpointAuthSigningAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "");
                config.ClaimTypesSupported = GetOpenIDConfigList<string>(jsonData, "claim_types_supported");
                config.ClaimsParameterSupported = GetOpenIDConfigValue<bool>(jsonData, "claims_parameter_supported");
                config.RequestParameterSupported = GetOpenIDConfigValue<bool>(jsonData, "request_parameter_supported");
                config.RequestUriParameterSupported = GetOpenIDConfigValue<bool>(jsonData, "request_uri_parameter_supported");
                config.RequestObjectSigningAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "request_object_signing_alg_values_supported");
                config.IdTokenSigningAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "id_token_signing_alg_values_supported");
                config.IdTokenSigningEncValuesSupported = GetOpenIDConfigList<string>(jsonData, "id_token_signing_enc_values_supported");
                config.IdTokenEncryptionAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "id_token_encryption_alg_values_supported");
                config.IdTokenEncryptionEncValuesSupported = GetOpenIDConfigList<string>(jsonData, "id_token_encryption_enc_values_supported");
                config.TokenEndpointAuthMethodsSupported = GetOpenIDConfigList<string>(jsonData, "token_endpoint_auth_methods_supported");
                config.TokenEndpointAuthSigningAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "token_endpoint_auth_signing_alg_values_supported");
                config.PushedAuthenticationEndpoint = GetOpenIDConfigValue<string>(jsonData, "pushed_authorization_request_endpoint");
                config.RequirePushedAuthenticationRequests = GetOpenIDConfigValue<bool>(jsonData, "require_pushed_authorization_requests");
                config.BackChannelAuthenticationEndpoint = GetOpenIDConfigValue<string>(jsonData, "backchannel_authentication_endpoint");
                config.BackChannelTokenDeliveryModesSupported = GetOpenIDConfigList<string>(jsonData, "backchannel_token_delivery_modes_supported");
                config.BackChannelAuthenticationRequestSigningAlgValuesSupported = GetOpenIDConfigList<string>(jsonData, "backchannel_authentication_request_signing_alg_values_supported");
                config.BackChannelUserCodeParameterSupported = GetOpenIDConfigValue<bool>(jsonData, "backchannel_user_code_parameter_supported");
                config.CodeChallengeMethodsSupported = GetOpenIDConfigList<string>(jsonData, "code_challenge_methods_supported");
            }
            catch (Exception ex)
            {
                // Any failure in fetching or parsing returns null rather than a partly filled
                // model, so callers must treat null as no configuration.
                config = null;
                Helpers.ErrorLog.ErrLog.Log(ex);
            }

            return config;
        }

        /// <summary>
        /// Retrieves the login provider for the specified user
        /// </summary>
        /// <param name="userName">Username</param>
        /// <param name="clientCode">Client code</param>
        /// <returns>Returns the login provider(s) for the given username.</returns>
        public async Task<AuthenticationDescriptionModel> GetLoginProvider(string userName, string clientCode)
        {
            // Built with the caller's client code and an empty token, independent of the shared
            // _httpRequester.
            HttpRequester tempRequester = new HttpRequester(clientCode, string.Empty);
            var result = new AuthenticationDescriptionModel();
            try
            {
                // Offline, the empty AuthenticationDescriptionModel created above is returned; the
                // same happens when the request throws, including a null userName failing at Trim.
                if (_isConnected)
                {
                    var url = ServiceEndpointUrls.GetLoginProvider.SetParam("userName", userName.Trim()).GetURL();
                    result = await tempRequester.GetAsync<AuthenticationDescriptionModel>(url);
                }
            }
            catch (Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return result;
        }

        public async Task<bool> IsSessionTokenValid()
        {
            var isValid = true;
            try
            {
            }
            catch (Exception ex)
            {
                isValid = false;
                Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return isValid;
        }

        /// <summary>
        /// Posts a form-encoded grant to the login endpoint with a raw HttpClient and deserializes
        /// the JSON reply into LoginResultModel; problems are reported through its Error property
        /// rather than as exceptions.
        /// </summary>
        public async Task<LoginResultModel> Login(DORLALIA.Models.Login.LoginRequestModel loginModel, bool isSso)
        {
            var loginResult = new LoginResultModel();
            // Set before any network work, so App.IsSSO reflects this attempt even when the login
            // fails or the device is offline.
            App.IsSSO = isSso;
            try
            {

                HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(ServiceEndpointUrls.Login.GetURL())
                };

                // Build the Client Interface Header info
                string appVersion = AppInfo.VersionString;
                DevicePlatform platform = DeviceInfo.Platform;
                string osversion = DeviceInfo.VersionString;
                // Header value is the interface constant, the app version, then platform and OS
                // version in parentheses, with the trailing space kept as written.
                string clientInterface = $"{AppConstants.ClientInterfaceHeaderValue} {appVersion} ({platform} {osversion}) ";

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, client.BaseAddress);
                // Client code and username are trimmed before sending, while the password goes
                // exactly as given.
                request.Headers.Add(AppConstants.ClientCodeHeader, loginModel.ClientCode.Trim());
                request.Headers.Add(AppConstants.ClientInterfaceHeader, clientInterface);

                var keyValues = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>()
                {
                    new System.Collections.Generic.KeyValuePair<string, string>(AppConstants.Username, loginModel.Username.Trim()),
                    new System.Collections.Generic.KeyValuePair<string, string>(AppConstants.Password, loginModel.Password),
                    new System.Collections.Generic.KeyValuePair<string, string>(AppConstants.GrantType, AppConstants.Password)
                };
                if (isSso)
                {
                    request.Headers.Add(AppConstants.IsSSO, "true");
                }
                request.Content = new FormUrlEncodedContent(keyValues);
                // When offline nothing is sent and the new, empty LoginResultModel comes back with
                // no Error set.
                if (_isConnected)
                {

                    HttpResponseMessage response = await client.SendAsync(request);
                    var content = await response.Content.ReadAsStringAsync();

                    // A body starting with "<!" is taken as an HTML page rather than JSON; a body
                    // shorter than two characters makes Substring throw, which the catch reports
                    // as the same connection error. The HTTP status is not checked, so JSON error
                    // replies are deserialized like successes.
                    if (content.Substring(0,2) == "<!")
                        loginResult.Error = "Unable to connect to server";
                    else
                        loginResult = JsonConvert.DeserializeObject<LoginResultModel>(content);
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorLog.ErrLog.Log(ex);
                loginResult.Error = "Unable to connect to server";
            }
            return loginResult;
        }

        /// <summary>
        /// Posts first and last name with the given client code and access token; true only for a
        /// success status, and any exception gives false, including a null response, which would
        /// throw on IsSuccessStatusCode.
        /// </summary>
        public async Task<bool> LoginShared(string firstName, string lastName, string clientCode, string accessToken)
        {
            var success = false;
            try
            {
                var httpRequester = new HttpRequester(clientCode, accessToken);

                var data = new
                {
                    FirstName = firstName,
                    LastName = lastName
                };

                var url = ServiceEndpointUrls.SharedLogin.GetURL();
                var result = await httpRequester.PostAsync(url, data);

                success = result.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                success = false;
                Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return success;
        }

        public async Task<AutoLoginResult> PerformAutoLoginAsync(Guid userID)
        {
            // The requester init command goes out before the person lookups, carrying the current
            // App client code and access token.
            _messenger.Send(new InitHttpRequesterCommand(App.ClientCode, App.AccessToken), this);

            AutoLoginResult results = new AutoLoginResult();

            // Auto-login copies the stored client code into the login client code.
            App.ClientCodeLogin = App.ClientCode;

            // No try/catch here: a failure in these lookups propagates to the caller, and a null
            // person would throw at person.PersonID.
            PersonModel person = await _personnelService.GetPersonDetailsAsync(userID);

            results.Username = await _personnelService.GetUsernameFromPersonIDAsync(person.PersonID);
            // The login, share, two-factor and license flags are set to true here rather than read
            // from the server.
            results.IsLoggedIn = true;
            results.HasConfirmedShare = true;
            results.HasConfirmedTwoAuth = true;
            results.UserFirstName = person.FirstName;
            results.UserLastName = person.LastName;
            results.UserFullName = person.FullName;
            results.HasLicense = true;          

            return results;
        }
        
        /// <summary>
        /// Posts email and client code with an empty token; the response is not inspected and
        /// exceptions propagate to the caller.
        /// </summary>
        public async Task RetrieveCredentials(string email, string clientCode)
        {
            HttpRequester httpRequester = new HttpRequester(clientCode, string.Empty);

            var data = new 
            {
                Email = email,
                ClientCode = clientCode
            };

            var result = await httpRequester.PostAsync(ServiceEndpointUrls.RetrieveCredentials.GetURL(), data);
        }

        public void UpdateClientCode(string clientCode)
        {
            // Only a non-empty code that differs from the current one changes state; e.g. with
            // current "ABC", passing "" or "ABC" leaves both App fields untouched, while "XYZ"
            // sets both ClientCode and ClientCodeLogin to "XYZ".
            if (clientCode != App.ClientCode && !string.IsNullOrEmpty(clientCode))
            {
                App.ClientCode = clientCode;
                App.ClientCodeLogin = clientCode;
            }
        }
        #endregion

        #region Token Validation
        /// <summary>
        /// Asks the server through the shared _httpRequester whether the token is valid for the
        /// trimmed username; offline, on any exception, or with a null response (which throws on
        /// Success and is caught) the result is false.
        /// </summary>
        public async Task<bool> ValidateUserToken(string accessToken, string userName)
        {
            bool result = false;
            try
            {
                if (_isConnected)
                {
                    var url = ServiceEndpointUrls.ValidateToken.SetParam("token", accessToken).SetParam("userName", userName.Trim()).GetURL();
                    var response = await _httpRequester.GetAsync<ResultObject>(url);
                    result = response.Success;
                }
            }
            catch (Exception ex)
            {
                DORLALIA.Helpers.ErrorLog.ErrLog.Log(ex);
            }
            return result;
        }

        /// <summary>
        /// Posts the auth code with the caller's client code and token; a non-success status
        /// returns an empty SecondFactorResultModel, and with no catch, network failures propagate.
        /// </summary>
        public async Task<SecondFactorResultModel> VerifyAuthCode(string authCode, string clientCode, string accessToken)
        {
            HttpRequester httpRequester = new HttpRequester(clientCode, accessToken);

            var data = new
            {
                AuthCode = authCode
            };

            var response = await httpRequester.PostAsync(ServiceEndpointUrls.TwoFactorAuthUrl.GetURL(), data);
            SecondFactorResultModel authResult = new SecondFactorResultModel();
            if (response.IsSuccessStatusCode)
            {
                // The body is read first and passed along with the response to
                // DeserializeResponseAsync.
                var content = await response.Content.ReadAsStringAsync();
                authResult = await httpRequester.DeserializeResponseAsync<SecondFactorResultModel>(response, content);
            }
            return authResult;
        }
        #endregion
    }
}
