/*
 * Lets the OIDC client sign in through MAUI's WebAuthenticator: it opens the start URL, waits for
 * the redirect to the end URL and returns success with a response rebuilt from the returned
 * properties. A cancelled login returns UserCancel; other exceptions propagate.
 */
using Duende.IdentityModel.Client;
using Duende.IdentityModel.OidcClient.Browser;
using IBrowser = Duende.IdentityModel.OidcClient.Browser.IBrowser;

namespace DORLALIA.Helpers.Auth
{
    public class WebBrowserAuthenticator : IBrowser
    {
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            try
            {
                WebAuthenticatorResult result = await WebAuthenticator.Default.AuthenticateAsync(
                     new Uri(options.StartUrl),
                     new Uri(options.EndUrl));

                // Properties are appended as a query string the OIDC client can parse, so code and
                // state become EndUrl?code=…&state=….
                var url = new RequestUrl(options.EndUrl)
                                .Create(new Parameters(result.Properties));

                return new BrowserResult
                {
                    Response = url,
                    ResultType = BrowserResultType.Success
                };
            }
            catch (TaskCanceledException)
            {
                return new BrowserResult
                {
                    ResultType = BrowserResultType.UserCancel,
                    ErrorDescription = "Login was canceled by the user."
                };
            }
        }
    }

}
