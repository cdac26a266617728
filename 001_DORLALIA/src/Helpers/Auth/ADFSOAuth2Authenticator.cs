using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace DORLALIA.Helpers.Auth
{
    /// <summary>
    /// OAuth2 authenticator for ADFS using the code flow, with its own state value and an escaped
    /// initial URL.
    /// </summary>
    public class ADFSOAuth2Authenticator : OAuth2Authenticator
    {
        protected string requestState;

        /// <summary>
        /// URL to a page where we can retrieve userinformation and serialize the identity.
        /// </summary>
        public Uri UserInfoUrl { get; set; }

        /// <summary>
        /// URL to redirect to after authorization.
        /// </summary>
        public Uri RedirectUrl { get; set; }

        /// <summary>
        /// Determines if session auth screen on device should be displayed or if it should auto-redirect.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public ADFSOAuth2Authenticator(string clientId, string resource, Uri authorizeUrl, Uri redirectUrl, Uri accessTokenUrl, GetUsernameAsyncFunc getUsernameAsync = null) : base(clientId, resource, authorizeUrl, redirectUrl, getUsernameAsync, false)
        {
            // The code is exchanged for a token at this URL, so null is rejected.
            if (accessTokenUrl == null)
            {
                throw new ArgumentNullException(nameof(accessTokenUrl));
            }

            // Part of the cookie created by the ADFS server will be the requests state param.
            // Generate the state param as the base would do.
            RedirectUrl = redirectUrl;
            AccessTokenUrl = accessTokenUrl;
            // State is sixteen lowercase letters taken from a cryptographic random generator.
            char[] array = new char[16];
            byte[] randomBytes = new byte[array.Length];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(randomBytes);
            }
            for (int index = 0; index < array.Length; index++)
            {
                // Byte 200 gives 200 % 26 = 18 and 97 + 18 = 115, so 's'.
                array[index] = (char)('a' + randomBytes[index] % 26);
            }
            requestState = new string(array);
        }

        /// <summary>
        /// Called when a page was loaded from the browser component.
        /// Not called for the final redirect.
        /// </summary>
        protected override void OnPageEncountered(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            // The state param is compared against the one generated in the constructor,
            // then removed so the base does not compare it against its own value.
            var queryHasState = query.TryGetValue("state", out var queryState);
            var fragmentHasState = fragment.TryGetValue("state", out var fragmentState);
            // Rejects a state that differs in the query or fragment, and a code that arrives with
            // no state. Ordinal comparison keeps it case-sensitive.
            if ((queryHasState && !string.Equals(queryState, requestState, StringComparison.Ordinal))
                || (fragmentHasState && !string.Equals(fragmentState, requestState, StringComparison.Ordinal))
                || ((query.ContainsKey("code") || fragment.ContainsKey("code")) && !queryHasState && !fragmentHasState))
            {
                // Reports the failure and skips the base page handling.
                OnError("Invalid state from server.");
                return;
            }
            if (queryHasState)
            {
                query.Remove("state");
            }
            if (fragmentHasState)
            {
                fragment.Remove("state");
            }
            base.OnPageEncountered(url, query, fragment);
        }

        /// <summary>
        /// Returns the URL of the initial authorization URL and query parameters.
        /// </summary>
        /// <remarks>
        /// ADFS requires uri and state params to be encoded so we need to modify the base
        /// </remarks>
        public override Task<Uri> GetInitialUrlAsync(Dictionary<string, string> custom_query_parameters = null)
        {
            // response_type is always code. Values pass through Uri.EscapeDataString, so the
            // redirect URI's ':' and '/' become %3A and %2F.
            var url = $"{AuthorizeUrl.AbsoluteUri}?client_id={Uri.EscapeDataString(ClientId)}&redirect_uri={Uri.EscapeDataString(RedirectUrl.AbsoluteUri)}&response_type={"code"}&resource={Uri.EscapeDataString(Resource)}&state={Uri.EscapeDataString(requestState)}";
            if (RequestParameters != null)
            {
                foreach (var parameter in RequestParameters)
                {
                    url += "&" + parameter.Key + "=" + Uri.EscapeDataString(parameter.Value);
                }
            }
            // The result is already complete; no I/O happens here.
            var uri = new Uri(url);
            var tcs = new TaskCompletionSource<Uri>();
            tcs.SetResult(uri);
            return tcs.Task;
        }

        /// <summary>
        /// Changed "scope" to "resource" for clarity
        /// </summary>
        public string Resource => Scope;

        /// <summary>
        /// Base handling runs first. The token request is not awaited, so this returns before a
        /// token arrives.
        /// </summary>
        protected override void OnRedirectPageLoaded(Uri url, IDictionary<string, string> query, IDictionary<string, string> fragment)
        {
            base.OnRedirectPageLoaded(url, query, fragment);
            // Runs only on fault; each error is reported through OnError, so the sign-in ends.
            GetTokenAsync(query).ContinueWith(t => {
                var exc = t.Exception.Flatten();
                foreach (var e in exc.InnerExceptions)
                {
                    OnError(e);
                }
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Retrieve the access token from the response query/fragment.
        /// </summary>
        public async Task GetTokenAsync(IDictionary<string, string> query)
        {
            // Uses the shared AuthStateHelper instance, not this one.
            await AuthStateHelper.AuthenticationState?.RequestAccessTokenAsync(query);
        }
    }
}
