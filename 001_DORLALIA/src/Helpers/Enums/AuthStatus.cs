/*
 * Authentication outcomes, numbered implicitly from NothingDone = 0 and Ok = 1 in declaration
 * order, so inserting a member shifts every later value. After the general codes, blank lines
 * separate groups named per provider: Adfs, Azure, Legacy, Okta with OpenID, and SSO.
 */
namespace DORLALIA.Helpers.Enums;

public enum AuthStatus
{
    NothingDone,
    Ok,
    IncompleteEntry,
    MissingCredentials,
    InvalidCredentials,
    InvalidToken,
    MustChangePassword,
    MustChekIn,
    NotAuthorized,
    NeedPassword,
    NeedShared,
    NeedTwoFactor,
    LoginFailed,
    NoProvider,
    ConnectionError,
    SystemError,

    AdfsAuthError,
    AdfsNotAuthenticated,
    AdfsNoTokenReceived,
    AdfsOtherException,

    AzureNoResultReturned,
    AzureUiException,
    AzureClientException,
    AzureServiceException,
    AzureOtherException,
    AzureInvalidToken,

    LegacyLoginFail,
    LegacyConnectionError,
    LegacyLoginError,
    LegacyInvalidToken,

    OktaAuthorizeException,
    OktaOAuthException,
    OktaNotAuthenticated,
    OktaNoTokenReceived,
    OktaSystemException,
    OktaUserCanceled,
    OpenIDAuthorizeException,
    OpenIDOAuthException,
    OpenIDNotAuthenticated,
    OpenIDNoTokenReceived,
    OpenIDSystemException,
    OpenIDUserCanceled,

    SSOInvalidCredentials,
    SSOLoginFail,
    SSOConnectionError,
    SSOLoginError,
    SSOInvalidToken,
}
