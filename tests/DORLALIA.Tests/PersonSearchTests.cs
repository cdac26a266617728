/*
 * Tests the personnel search opened from the scanner at the main gate. Typed text lists the
 * matching people the server returns, and tapping a row asks for confirmation. Only a yes saves a
 * check-in, which reaches the server with the person's Guid as its badge. The tests also check the
 * search bar's colors and that two characters are too few.
 */
using DORLALIA.DeviceDB;
using DORLALIA.Helpers.Constants;

namespace DORLALIA.Tests;

public class PersonSearchTests
{
    static readonly Guid OmarHaddad = Guid.Parse("5b8e2d14-9c3a-4f6e-b7d1-0a2c4e6f8a9b");

    static AppSession SearchAtMainGate(string text)
    {
        var session = ScannerTests.ScannerAt(ScannerTests.MainGateCode);
        Assert.True(session.Shows("[Browse Personnel]"));
        session.Tap("Browse Personnel");
        Assert.True(session.Shows("== PersonSearchListView =="));
        session.Host.Type(1, text);
        return session;
    }

    [Fact]
    public void A_person_found_on_the_server_is_checked_in_after_confirmation()
    {
        var session = SearchAtMainGate("hadd");
        Assert.True(session.Shows("> Haddad, Omar"));
        var rows = session.Host.Show().Where(l => l.StartsWith("  > ")).ToList();
        // Result rows are printed with a leading "  > " and read "Last, First"; both matches for
        // the text are listed, in this order.
        Assert.Equal(["  > Haddad, Omar", "  > Haddad, Lena"], rows);
        Assert.Equal((AppColors.EntryBackground, AppColors.EntryText),
            session.Host.OnUi(() => (AppColors.SearchBarWrapperBackground, AppColors.SearchBarText)));
        // The count taken before the tap tells this check-in apart from ones earlier tests left on
        // the server.
        var before = TestBackend.ReportIns().Count(r => r.BadgeId == OmarHaddad.ToString());

        session.Tap("Haddad, Omar");
        Assert.Equal("Check In", session.Host.AnswerAlert(true)?.Title);

        Assert.True(session.Printed("[toast] Haddad, Omar Successfully checked in"));
        // The person's Guid, in string form, is what arrives as BadgeId.
        Assert.True(session.Host.WaitUntil(() => TestBackend.ReportIns().Count(r => r.BadgeId == OmarHaddad.ToString()) > before));
        var received = TestBackend.ReportIns().Last(r => r.BadgeId == OmarHaddad.ToString());
        Assert.Equal((TestBackend.ClientCode, TestBackend.MainGate, "Omar", "Haddad"), (received.ClientCode, received.LocationID, received.FName, received.LName));
    }

    [Fact]
    public void A_two_letter_search_asks_for_more_and_lists_nobody()
    {
        var session = SearchAtMainGate("ha");

        Assert.True(session.Shows("Need another character added"));
        // The wait gives a late search result time to show; after 1.5 s there must still be no
        // rows.
        Thread.Sleep(1500);
        Assert.DoesNotContain(session.Host.Show(), l => l.StartsWith("  > "));
    }

    [Fact]
    public void Answering_no_checks_nobody_in()
    {
        var session = SearchAtMainGate("lena");
        Assert.True(session.Shows("> Haddad, Lena"));

        session.Tap("Haddad, Lena");
        session.Host.AnswerAlert(false);

        // Declining leaves nothing to wait for, so a short pause is followed by checks for no
        // toast and no local row.
        Thread.Sleep(500);
        Assert.Equal(0, session.Count("[toast]"));
        Assert.Equal(0, session.Host.OnUi(() => LocalTables.ReportInItems.RowCount()));
    }
}
