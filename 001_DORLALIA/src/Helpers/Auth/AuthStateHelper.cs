/*
 * Shares one app-wide ADFS authenticator through a static, settable property.
 */
using Xamarin.Auth;

namespace DORLALIA.Helpers.Auth
{
    public static class AuthStateHelper
    {
        public static ADFSOAuth2Authenticator AuthenticationState { get; set; }
    }
}
