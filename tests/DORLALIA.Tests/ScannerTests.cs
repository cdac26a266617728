/*
 * Tests the scanner flow from a fresh app. The first code must be a location QR code, which sets
 * the location and client code in ScanState and App; later codes are taken as badges and become
 * report-ins uploaded to the server. Other tests cover an unknown location used offline, a GPS
 * fence refusing the location, codes that are not current location codes, confirmations before
 * changing location, the camera view being dropped on leaving, and which entry buttons a location
 * offers. ScannerAt and MainGateCode are shared with the other test classes.
 */
using DORLALIA.DeviceDB;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Host;
using DORLALIA.Resources.Controls;
using DORLALIA.Views.Entry;

namespace DORLALIA.Tests;

public class ScannerTests
{
    internal static readonly string MainGateCode = AppSession.LocationCode(TestBackend.ClientCode, TestBackend.MainGate);

    /// <summary>
    /// Each call starts a new app session, so calling it twice in one test replaces the app.
    /// </summary>
    internal static AppSession ScannerAt(string locationCode)
    {
        var session = AppSession.Start();
        session.OpenScanner();
        session.ScanCode(locationCode);
        return session;
    }

    [Fact]
    public void A_scanned_location_then_badges_become_report_ins_on_the_server()
    {
        var session = ScannerAt(MainGateCode);

        Assert.True(session.Shows("Main Gate"));
        Assert.True(session.Shows("Please Scan Badge"));
        // The location scan sets the scanned client code and the app's client code to the same
        // value taken from the code.
        Assert.Equal((TestBackend.MainGate, TestBackend.ClientCode, TestBackend.ClientCode),
            session.Host.OnUi(() => (ScanState.ScannedLocationID, ScanState.ScannedClientCode, App.ClientCode)));

        // Random badge values let this run's report-ins be found on the server.
        var badges = new[] { "B" + Guid.NewGuid().ToString("N")[..6], "B" + Guid.NewGuid().ToString("N")[..6] };
        foreach (var badge in badges)
            session.ScanCode(badge);

        // Each badge saved gives one toast, so two badges give "2 Scanned" and two toasts.
        Assert.True(session.Shows("2 Scanned"));
        Assert.Equal(2, session.Count("[toast] Entry saved"));
        foreach (var badge in badges)
        {
            Assert.True(session.Host.WaitUntil(() => TestBackend.ReportInWithBadge(badge) != null));
            Assert.Equal((TestBackend.MainGate, TestBackend.ClientCode), (TestBackend.ReportInWithBadge(badge).LocationID, TestBackend.ReportInWithBadge(badge).ClientCode));
        }
        // The local table empties once every report-in has been uploaded.
        Assert.True(session.Host.WaitUntil(() => LocalTables.ReportInItems.RowCount() == 0));
    }

    [Fact]
    public void A_location_the_server_does_not_know_is_used_offline()
    {
        // A fresh Guid is unknown to the server, yet the location is still accepted, marked
        // offline, and offers Manual Entry but not Browse Personnel.
        var unknown = Guid.NewGuid();
        var session = ScannerAt(AppSession.LocationCode(TestBackend.ClientCode, unknown));

        Assert.True(session.Shows("Offline Scans"));
        Assert.True(session.Host.OnUi(() => App.Location.IsOfflineLocation && ScanState.ScanningPerson));
        Assert.True(session.Shows("[Manual Entry]"));
        Assert.DoesNotContain("  [Browse Personnel]", session.Host.Show());
    }

    [Fact]
    public void Outside_the_gps_fence_the_location_is_refused_and_cleared()
    {
        var session = AppSession.Start();
        // The host's GPS is set from a "latitude,longitude" string to a point outside the main
        // gate's fence before any scan.
        session.Host.Gps.Position = HostGeolocation.Parse("40.7128,-74.0060");
        session.OpenScanner();
        session.ScanCode(MainGateCode);

        // The refusal comes as an alert. After it is accepted, both ScanState's location and
        // App.Location are cleared and the scanner asks for a location again.
        Assert.Equal("Out Of Range", session.Host.AnswerAlert(true)?.Title);
        Assert.True(session.Shows("Please Scan Location"));
        Assert.False(session.Host.OnUi(() => ScanState.HasLocation || App.Location != null));
    }

    /// <summary>
    /// A plain badge value and a location URL of another form are each refused with their own
    /// status. The scanner stays in location mode and saves nothing.
    /// </summary>
    [Theory]
    [InlineData("B1001", "Invalid Location Code")]
    [InlineData("https://legacyscan.example/l/QUNNRTox", "Invalid QR Code version")]
    public void A_code_that_is_no_current_location_code_is_refused_before_a_location(string code, string status)
    {
        var session = AppSession.Start();
        session.OpenScanner();

        session.ScanCode(code);

        Assert.True(session.Shows(status));
        Assert.True(session.Host.OnUi(() => ScanState.ScanningLocation && LocalTables.ReportInItems.RowCount() == 0));
    }

    /// <summary>
    /// Each last segment sits on the current URL form but yields no usable client code and
    /// location. ScannerAt still returns, so the scanner took the code and then raised the same
    /// alert for all three, leaving no client code.
    /// </summary>
    [Theory]
    [InlineData("bm90LWEtbG9jYXRpb24=")]
    [InlineData("QUNNRTpub3QtYS1ndWlk")]
    [InlineData("%%%")]
    public void An_unreadable_location_code_gives_its_message_and_keeps_location_mode(string lastSegment)
    {
        var session = ScannerAt("https://scanhub.example/l/" + lastSegment);

        Assert.Equal("Invalid Location Code", session.Host.AnswerAlert(true)?.Message);
        Assert.True(session.Host.OnUi(() => ScanState.ScanningLocation && !ScanState.HasLocation && App.ClientCode == ""));
    }

    [Fact]
    public void Change_location_asks_first_and_a_second_location_scan_asks_before_replacing()
    {
        var session = ScannerAt(MainGateCode);
        Assert.True(session.Shows("Main Gate"));

        // A second location scan while one is set asks first, and No keeps the main gate. The
        // Change Location button asks as well, and only Yes clears the location.
        session.ScanCode(AppSession.LocationCode(TestBackend.ClientCode, TestBackend.LoadingDock));
        Assert.Equal("Are you sure you want to change the scan location?", session.Host.AnswerAlert(false)?.Message);
        Assert.True(session.Shows("Main Gate"));

        session.Tap("Change Location");
        Assert.Equal("Change Location?", session.Host.AnswerAlert(false)?.Message);
        Assert.True(session.Host.OnUi(() => ScanState.ScannedLocationID == TestBackend.MainGate));

        session.Tap("Change Location");
        session.Host.AnswerAlert(true);
        Assert.True(session.Shows("Please Scan Location"));
        Assert.True(session.Host.OnUi(() => ScanState.ScanningLocation && !ScanState.HasLocation));
    }

    [Fact]
    public void Leaving_the_scanner_before_a_scan_stops_its_camera_rebuilds()
    {
        var session = AppSession.Start();
        session.OpenScanner();
        // The page is captured before leaving so its container can still be inspected after it is
        // gone.
        var page = session.Host.OnUi(() => (ScannerPage)Shell.Current.CurrentPage);

        Assert.True(session.Host.Back());
        Assert.True(session.Shows("== HomeScreen =="));
        // The pause gives any pending camera rebuild time to run; afterwards the container must
        // hold no BadgeScanner.
        Thread.Sleep(2000);

        Assert.False(session.Host.OnUi(() => page.FindByName<Grid>("ScannerContainer").Children.OfType<BadgeScanner>().Any()));
    }

    [Fact]
    public void Home_screen_change_location_resets_the_scan_state_after_confirmation()
    {
        var session = ScannerAt(MainGateCode);
        Assert.True(session.Shows("Main Gate"));
        Assert.True(session.Host.Back());
        Assert.True(session.Shows("[Change Location]"));

        session.Tap("Change Location");
        session.Host.AnswerAlert(true);

        // The reset follows the answered alert, so the test polls until no location remains.
        Assert.True(session.Host.WaitUntil(() => !ScanState.HasLocation));
        Assert.True(session.Shows("[Scan New Location]"));
    }

    [Fact]
    public void Entry_buttons_show_as_the_location_allows_and_open_their_pages()
    {
        // The loading dock offers neither entry button. A new session at the main gate then shows
        // both, and Manual Entry opens its page.
        var session = ScannerAt(AppSession.LocationCode(TestBackend.ClientCode, TestBackend.LoadingDock));
        Assert.True(session.Shows("Loading Dock"));
        Assert.DoesNotContain(session.Host.Show(), l => l.Contains("[Manual Entry]") || l.Contains("[Browse Personnel]"));

        session = ScannerAt(MainGateCode);
        Assert.True(session.Shows("[Browse Personnel]"));
        session.Tap("Manual Entry");
        Assert.True(session.Shows("== ManualEntryPage =="));
    }
}
