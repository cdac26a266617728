/*
 * Drives the login page through the host as a user would, with one account for each sign-in path:
 * password, shared account, two-factor, forced password change, forgotten credentials, biometric
 * replay and an OpenID browser step. Each test opens LoginPage by its Shell route, types the user
 * name into field 1 and the client code into field 2, then follows the popups that the server's
 * answer brings up. Success is judged by SignedIn, and failure by the message popup's lines with
 * IsLoggedIn staying false. Server-side effects are read over HTTP from TestBackend.
 */
using System.Net.Http.Json;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Views.Login;

namespace DORLALIA.Tests;

public class LoginTests
{
    /// <summary>
    /// Starts a fresh app unless a session is passed in, so a test can return to the login page in
    /// the same process with its stored settings kept, as the biometric test needs.
    /// </summary>
    static AppSession LoginPageFor(string user, string clientCode = TestBackend.ClientCode, AppSession session = null)
    {
        session ??= AppSession.Start();
        // Navigation runs on the UI thread through the host, and Shows then waits up to ten
        // seconds for the page to be on top.
        session.Host.Run(() => Shell.Current.GoToAsync(nameof(LoginPage)));
        Assert.True(session.Shows("== LoginPage =="));
        session.Host.Type(1, user);
        session.Host.Type(2, clientCode);
        return session;
    }

    /// <summary>
    /// Waits for the password popup before typing, because typing and tapping act on what is
    /// currently on screen.
    /// </summary>
    static void EnterPassword(AppSession session, string password)
    {
        session.Tap("Login");
        Assert.True(session.Shows("== PasswordEntryPopup =="));
        session.Host.Type(1, password);
        session.Tap("OK");
    }

    /// <summary>
    /// Three things must all hold: the home screen is on top, no popup is left open, and the
    /// logged-in flag and a non-empty token agree between App and AppSettings. Shows waits for the
    /// screen, while the two OnUi checks read only once, right after.
    /// </summary>
    static bool SignedIn(AppSession session) =>
        session.Shows("== HomeScreen ==") && !session.Host.OnUi(() => Mopups.Services.MopupService.Instance.PopupStack.Any()) && session.Host.OnUi(() => AppSettings.IsLoggedIn && App.AccessToken != "" && AppSettings.AccessToken == App.AccessToken);

    /// <summary>Reads the message popup on top, then closes it with its first button.</summary>
    static List<string> CloseMessage(AppSession session)
    {
        // The lines are captured before the tap so callers can assert on the message text. The
        // first line starting with "  [" is taken as the first button and trimmed to its label, so
        // "  [OK]" gives "OK".
        Assert.True(session.Shows("== MessagePopup =="));
        var screen = session.Host.Show();
        session.Tap(screen.First(l => l.StartsWith("  [")).Trim('[', ']', ' '));
        return screen;
    }

    [Fact]
    public void A_password_user_signs_in_and_the_session_is_kept()
    {
        var session = LoginPageFor("ann.lee");

        EnterPassword(session, "gate-Key1");

        Assert.True(SignedIn(session));
        Assert.Equal(("ann.lee", "Ann", "Ann Lee", TestBackend.ClientCode),
            session.Host.OnUi(() => (AppSettings.Username, AppSettings.UserFirstName, AppSettings.UserFullName, App.ClientCode)));
        // The sign-in set AppSettings.AccessToken, yet no Preferences key carries that property's
        // name.
        Assert.False(session.Host.OnUi(() => Preferences.Default.ContainsKey(nameof(AppSettings.AccessToken))));
    }

    /// <summary>
    /// The trailing-space case shows the password is sent as typed, without trimming, and the
    /// server refuses it.
    /// </summary>
    [Theory]
    [InlineData("wrong")]
    [InlineData("gate-Key1 ")]
    public void A_wrong_password_shows_the_servers_text_and_signs_nobody_in(string password)
    {
        var session = LoginPageFor("ann.lee");

        EnterPassword(session, password);

        // The message text comes from the server's answer and appears as a line of the popup.
        Assert.Contains("  The user name or password is incorrect.", CloseMessage(session));
        Assert.True(session.Shows("== LoginPage =="));
        Assert.False(session.Host.OnUi(() => AppSettings.IsLoggedIn));
    }

    [Fact]
    public void An_unknown_user_or_an_empty_name_cannot_go_on()
    {
        var session = LoginPageFor("nobody");
        session.Tap("Login");
        // An unknown name gets this message straight after Login, with no password popup in
        // between.
        Assert.Contains("  Invalid username/password - Please try again.", CloseMessage(session));

        // Host.Tap is called directly so its false result for the disabled button can be asserted;
        // session.Tap would fail the test instead.
        session.Host.Type(1, "");
        Assert.True(session.Shows("[Login] (disabled)"));
        Assert.False(session.Host.Tap("Login"));
    }

    [Fact]
    public void A_shared_account_adds_the_users_names_before_signing_in()
    {
        var session = LoginPageFor("front.desk");
        EnterPassword(session, "desk-Key2");

        Assert.True(session.Shows("== SharedLoginPopup =="));
        session.Host.Type(1, "Ann");
        session.Host.Type(2, "Lee");
        // No host alert may have been printed once both names are filled.
        Assert.Equal(0, session.Count("[alert]"));
        session.Tap("Continue");

        Assert.True(SignedIn(session));
        Assert.True(session.Host.OnUi(() => AppSettings.IsShared));
    }

    [Fact]
    public void A_two_factor_user_needs_the_right_code()
    {
        var session = LoginPageFor("omar.haddad");
        EnterPassword(session, "dock-Key3");
        Assert.True(session.Shows("== TwoFactorLoginPopup =="));
        // A wrong code brings the server's message and leaves nobody signed in. The test then
        // starts again from the password before entering the right code.
        session.Host.Type(1, "000000");
        session.Tap("Continue");
        Assert.Contains("  User not authenticated. Please try again.", CloseMessage(session));
        Assert.False(session.Host.OnUi(() => AppSettings.IsLoggedIn));

        EnterPassword(session, "dock-Key3");
        Assert.True(session.Shows("== TwoFactorLoginPopup =="));
        session.Host.Type(1, "481516");
        Assert.Equal(0, session.Count("[alert]"));
        session.Tap("Continue");

        Assert.True(SignedIn(session));
    }

    [Fact]
    public void A_user_who_must_change_the_password_signs_in_with_the_new_one()
    {
        var session = LoginPageFor("lena.haddad");
        EnterPassword(session, "temp-Key4");

        Assert.True(session.Shows("== ChangePasswordPopup =="));
        // The fields are the current password, the new one and its confirmation. While the last
        // two differ, Continue stays disabled and no alert is raised.
        session.Host.Type(1, "temp-Key4");
        session.Host.Type(2, "new-Key4");
        session.Host.Type(3, "new-Key5");
        Assert.True(session.Shows("[Continue] (disabled)"));
        Assert.Equal(0, session.Count("[alert]"));
        session.Host.Type(3, "new-Key4");
        session.Tap("Continue");
        // Two messages come in a row, success and then a request to sign in again, after which the
        // new password works.
        Assert.Contains("  Successfully Changed Your Password", CloseMessage(session));
        Assert.Contains("  Password has changed, please re-login.", CloseMessage(session));

        EnterPassword(session, "new-Key4");
        Assert.True(SignedIn(session));
    }

    [Fact]
    public void Forgot_credentials_sends_the_request_to_the_server()
    {
        // The name field holds an email address here. The request is matched against the list
        // fetched from the test backend's passwordresets endpoint as an exact address and client
        // code pair.
        var session = LoginPageFor("lena.haddad@acme.example");

        session.Tap("Forgot your login?");
        Assert.True(session.Shows("== ForgotCredentialsPopup =="));
        session.Tap("Continue");

        Assert.Contains("  Username and PIN have been emailed to you", CloseMessage(session));
        var resets = new HttpClient().GetFromJsonAsync<Backend.PasswordReset[]>(TestBackend.Url + "/passwordresets").GetAwaiter().GetResult();
        Assert.Contains(new Backend.PasswordReset("lena.haddad@acme.example", TestBackend.ClientCode), resets);
    }

    [Fact]
    public void Biometric_login_replays_the_stored_credentials_only_after_the_finger_is_accepted()
    {
        var session = LoginPageFor("ann.lee");
        EnterPassword(session, "gate-Key1");
        Assert.True(SignedIn(session));
        // Only the logged-in flag is cleared and the stored credentials are kept, so the next
        // Login asks the sensor instead of going straight to the password popup.
        session.Host.OnUi(() => AppSettings.IsLoggedIn = false);

        // FingerAccepted sets the host sensor's answer. A refused finger brings a failure message
        // and falls back to the password popup, which is cancelled before retrying with an
        // accepted finger.
        session.Host.FingerAccepted = false;
        LoginPageFor("ann.lee", session: session);
        session.Tap("Login");
        Assert.Contains("  Failed to login with Biometrics", CloseMessage(session));
        Assert.True(session.Shows("== PasswordEntryPopup =="));
        session.Tap("Cancel");

        session.Host.FingerAccepted = true;
        session.Tap("Login");
        Assert.True(SignedIn(session));
        Assert.True(session.Printed("[biometric] Biometric Login: finger accepted"));
    }

    [Fact]
    public void An_openid_user_signs_in_through_the_providers_browser_step()
    {
        var session = LoginPageFor("sara.lind");

        // No password popup appears: Login goes straight to the provider, the host prints the
        // authorize URL it opened, and the session keeps no biometric credential.
        session.Tap("Login");

        Assert.True(SignedIn(session));
        Assert.True(session.Printed("[browser] " + TestBackend.Url + "/sso/authorize"));
        Assert.Equal(("sara.lind", "Sara"), session.Host.OnUi(() => (AppSettings.Username, AppSettings.UserFirstName)));
        Assert.True(session.Host.OnUi(() => AppSettings.IsSSO && AppSettings.Biometrics2 == ""));
    }

    [Fact]
    public void Closing_the_providers_browser_cancels_the_sign_in()
    {
        var session = LoginPageFor("sara.lind");
        // Makes the host's browser step end as if the user had closed it.
        session.Host.BrowserClosed = true;

        session.Tap("Login");

        Assert.Contains("  Login cancelled by user. Redirecting to login page. Please try again.", CloseMessage(session));
        Assert.False(session.Host.OnUi(() => AppSettings.IsLoggedIn));
    }
}
