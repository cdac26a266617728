/*
 * Each test starts its own app session through AppSession and checks what it shows or stores: the
 * home screen, nested please-wait popups, an offline start, a start without permissions, the
 * chosen language and error logging. Tests that need a different start set HOST_NETWORK or
 * HOST_PERMISSIONS before Start and clear it in a finally block, so later tests in the same
 * process start with the defaults.
 */
using DORLALIA.DeviceDB;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Views.Common;
using DORLALIA.Views.HomeScreen;

namespace DORLALIA.Tests;

public class StartTests
{
    [Fact]
    public void App_opens_on_the_home_screen_with_its_texts_and_start_button()
    {
        var session = AppSession.Start();

        Assert.True(session.Shows("[Scan New Location]"));
        // Show returns the screen as lines, and the first line is the page heading.
        var screen = session.Host.Show();
        Assert.Equal("== HomeScreen ==", screen[0]);
        Assert.Contains("  Welcome", screen);
        Assert.DoesNotContain(screen, line => line.Contains("No connection"));
        Assert.IsType<HomeScreen>(session.Host.TopPage);
    }

    [Fact]
    public void A_nested_wait_keeps_its_popup_until_the_outer_operation_hides_it()
    {
        var session = AppSession.Start();
        Assert.True(session.Shows("[Scan New Location]"));
        // Reads the Mopups popup stack on the UI thread and reports whether any PleaseWaitPopup is
        // on it.
        bool WaitShown() => session.Host.OnUi(() => Mopups.Services.MopupService.Instance.PopupStack.OfType<PleaseWaitPopup>().Any());

        // Two shows and one hide run inside one Run call; the assertion below expects the popup to
        // stay while the outer wait is still open.
        session.Host.Run(async () =>
        {
            await WaitNotificationManager.ShowPleaseWait("outer");
            await WaitNotificationManager.ShowPleaseWait("inner");
            await WaitNotificationManager.HidePleaseWait("inner");
        });
        Assert.True(WaitShown());

        // Only after the outer wait is hidden is the popup expected to be gone.
        session.Host.Run(() => WaitNotificationManager.HidePleaseWait("outer"));
        Assert.False(WaitShown());
    }

    [Fact]
    public void Offline_start_tells_the_user_and_shows_the_connection_message()
    {
        // Set before Start because the test expects the offline alert during startup.
        Environment.SetEnvironmentVariable("HOST_NETWORK", "None");
        try
        {
            var session = AppSession.Start();

            // The ?. operator makes a missing alert fail the Equal with null instead of throwing.
            Assert.Equal("The device is offline.", session.Host.AnswerAlert(true)?.Message);
            Assert.True(session.Shows("No connection. Please check your internet connection."));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOST_NETWORK", null);
        }
    }

    [Fact]
    public void Without_permissions_the_home_screen_asks_for_location_access_in_the_settings()
    {
        Environment.SetEnvironmentVariable("HOST_PERMISSIONS", "denied");
        try
        {
            var session = AppSession.Start();

            Assert.True(session.Shows("Select a location to begin."));
            // Neither the scan button nor the camera button may appear.
            Assert.DoesNotContain(session.Host.Show(), line => line.Contains("[Scan New Location]") || line.Contains("[Enable Camera]"));
            // The cast expects the top page's BindingContext to be an UploadPageViewModel, and it
            // throws if it is anything else.
            Assert.False(session.Host.OnUi(() => ((DORLALIA.ViewModels.Upload.UploadPageViewModel)session.Host.TopPage.BindingContext).CanScan));

            // Tapping Request Access is expected to print the settings marker.
            session.Tap("Request Access");
            Assert.True(session.Printed("[settings]"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOST_PERMISSIONS", null);
        }
    }

    /// <summary>
    /// Both cultures give "en" when nothing is stored, but a stored "fr" wins over de-DE, so a
    /// stored code outranks the device culture.
    /// </summary>
    [Theory]
    [InlineData("en-GB", null, "en")]
    [InlineData("de-DE", null, "en")]
    [InlineData("de-DE", "fr", "fr")]
    public void Language_comes_from_the_device_culture_until_one_is_stored(string deviceCulture, string stored, string expected)
    {
        var session = AppSession.Start(deviceCulture, folder =>
        {
            // The preferences file is written only when a code is to be stored.
            if (stored != null)
                File.WriteAllText(Path.Combine(folder, "preferences.json"), $"{{\"|LocalizationCode\":\"\\\"{stored}\\\"\"}}");
        });

        Assert.Equal(expected, session.Host.OnUi(() => AppSettings.LocalizationCode));
        // Checking CurrentUICulture as well shows that the code is applied to the UI culture, not
        // only saved.
        Assert.Equal(expected, session.Host.OnUi(() => System.Globalization.CultureInfo.CurrentUICulture.Name));
        Assert.True(session.Shows("Welcome"));
    }

    [Fact]
    public void Logged_errors_are_kept_in_the_log_table()
    {
        var session = AppSession.Start();

        // OnUi needs a return value, hence the dummy 0.
        session.Host.OnUi(() => { ErrLog.Log("Tests", "Upload", new InvalidOperationException("server refused")); return 0; });

        // WaitUntil polls, so a log entry written a little later still counts.
        Assert.True(session.Host.WaitUntil(() => LocalTables.LogEntries.GetItemList()
            .Any(e => e.MessageText == "server refused" && e.MemberName == "Upload" && e.SourceFilePath == "Tests")));
    }
}
