/*
 * Groups sign-in settings for Entra, Azure AD, Okta and a generic OpenID Connect flow. Fixed
 * values are constants, while redirect and callback URIs are computed from the settable
 * PackageName at each read, so changing PackageName changes them all.
 */
using Microsoft.Maui.Devices;

namespace DORLALIA.Helpers.Constants
{
    public static class SSOConstants
    {
        public const string EntraAuthority = "";
        public const string EntraClientID = "YOUR_ENTRA_CLIENT_ID";
        public static string EntraPackageName => PackageName;
        public static string EntraIOSRedirectUri => "msauth.com." + $"{EntraPackageName}://auth";
        public const string EntraRedirectUri = "msalYOUR_ENTRA_CLIENT_ID://auth";
        public const string EntraAndroidDataScheme = "msalYOUR_ENTRA_CLIENT_ID";
        public static string EntraAndroidRedirectUri => "msauth://" + $"{EntraPackageName}/YOUR_SIGNATURE_HASH";
        public const string EntraKeychainSecurityGroup = "com.sampleco.adalcache";
        public static readonly string[] EntraScopes = { "User.Read", "email", "openid", "offline_access" };


        public const string AzureApplicationID = "YOUR_AZURE_APPLICATION_ID";
        public const string AzureRedirectUri = "msalYOUR_AZURE_APPLICATION_ID://auth";
        public const string AzureKeychainIosSecurity = "com.sampleco.adalcache";
        public static readonly string[] AzureAdScopes = { "User.Read", "email" };

        // Okta settings (OIDC)
        public const string OktaClientID = "YOUR_OKTA_CLIENT_ID";
        public const string OktaOrgUrl = "https://sso.sampleco.example";
        /// <summary>
        /// Discovery is built on OktaOrgUrl while the authorize, token and userinfo URLs below are
        /// built on OktaOrganizationUrl, so each host must be changed on its own.
        /// </summary>
        public const string OktaConfigUrl = OktaOrgUrl + "/.well-known/openid-configuration";
        public const string OktaOrganizationUrl = "https://sso-dev.sampleco.example";
        public const string OktaBaseUrl = OktaOrganizationUrl + "/oauth2/default/v1";
        public const string OktaAuthorizeUrl = OktaBaseUrl + "/authorize";
        public const string OktaTokenUrl = OktaBaseUrl + "/token";
        public const string OktaUserInfoUrl = OktaBaseUrl + "/userinfo";
        public static string OktaPackageName => PackageName;
        public static string OktaCallbackScheme => OktaPackageName;
        public static string OktaCallback => OktaCallbackScheme + "://callback";
        /// <summary>
        /// Okta and OpenID scopes are single comma-separated strings, whereas the Entra and Azure
        /// scopes are string arrays.
        /// </summary>
        public const string OktaScopes = "openid,profile,email";


        // OpenID settings (Generic OIDC service)
        public static string OpenIDPackageName => PackageName;
        /// <summary>
        /// For a PackageName P this is P followed by "://callback", recomputed on every read.
        /// </summary>
        public static string OpenIDCallback => OpenIDPackageName + "://callback";
        public const string OpenIDScopes = "openid,profile,email";
        public const string OpenIDCodeResponse = "code";
        /// <summary>
        /// S256 selects the PKCE challenge made from the SHA-256 hash of the code verifier, used
        /// with the authorization code response type above.
        /// </summary>
        public const string OpenIDCodeChallengeMethod = "S256";


        public static String PackageName { get; set; } = "com.sampleco.appname";
        /// <summary>
        /// Typed as object and defaulting to an empty string; this class never assigns a window to
        /// it.
        /// </summary>
        public static object ParentWindow { get; set; } = "";
    }
}
