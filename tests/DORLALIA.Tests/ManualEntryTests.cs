/*
 * Tests the manual entry page reached from the scanner after the main gate is scanned. A filled
 * form is saved, uploaded as a report-in carrying the current client and location, and cleared. A
 * one-letter first name saves nothing, and leaving with typed data asks first. Fields are filled
 * by position, 1 to 6, through Host.Type.
 */
using DORLALIA.DeviceDB;

namespace DORLALIA.Tests;

public class ManualEntryTests
{
    static AppSession ManualEntryAtMainGate()
    {
        var session = ScannerTests.ScannerAt(ScannerTests.MainGateCode);
        Assert.True(session.Shows("[Manual Entry]"));
        session.Tap("Manual Entry");
        Assert.True(session.Shows("== ManualEntryPage =="));
        return session;
    }

    [Fact]
    public void A_typed_person_is_saved_and_reaches_the_server_with_the_form_values()
    {
        var session = ManualEntryAtMainGate();
        // A random suffix makes the last name unique, so this report-in can be picked out among
        // rows that earlier tests left on the server.
        var last = "Lee" + Guid.NewGuid().ToString("N")[..6];
        string[] values = ["Ann", last, "555-0142", "ann@acme.example", "Acme Security", "Omar Haddad"];
        for (int i = 0; i < values.Length; i++)
            Assert.True(session.Host.Type(i + 1, values[i]));

        session.Tap("Save");

        Assert.True(session.Printed("[toast] Entry saved"));
        // The upload happens after the toast, so the test polls the server until the row appears.
        // A manual entry arrives with an empty BadgeId.
        Assert.True(session.Host.WaitUntil(() => TestBackend.ReportIns().Any(r => r.LName == last)));
        var received = TestBackend.ReportIns().Single(r => r.LName == last);
        Assert.Equal((TestBackend.ClientCode, TestBackend.MainGate, "", "Ann", "555-0142", "ann@acme.example", "Acme Security", "Omar Haddad"),
            (received.ClientCode, received.LocationID, received.BadgeId, received.FName, received.MobilePhone, received.Email, received.Organization, received.Supervisor));
        // Saving clears the form: the last name no longer appears anywhere on screen.
        Assert.DoesNotContain(session.Host.Show(), l => l.Contains(last));
    }

    [Fact]
    public void Save_with_a_one_letter_name_does_nothing()
    {
        var session = ManualEntryAtMainGate();
        session.Host.Type(1, "A");
        session.Host.Type(2, "Lee");

        session.Tap("Save");

        // Nothing signals that Save did nothing, so the test waits a second and then checks for no
        // toast, no local row and the same page.
        Thread.Sleep(1000);
        Assert.Equal(0, session.Count("[toast]"));
        Assert.Equal(0, session.Host.OnUi(() => LocalTables.ReportInItems.RowCount()));
        Assert.True(session.Shows("== ManualEntryPage =="));
    }

    [Fact]
    public void Continue_scanning_asks_before_abandoning_typed_data()
    {
        var session = ManualEntryAtMainGate();
        session.Host.Type(1, "Ann");

        session.Tap("Continue Scanning");
        // AnswerAlert returns the alert it answered. Cancelling keeps the page and the typed name,
        // and the second try with yes returns to the scanner.
        Assert.Equal("Abandon Entry?", session.Host.AnswerAlert(false)?.Message);
        Assert.True(session.Shows("== ManualEntryPage =="));

        session.Tap("Continue Scanning");
        session.Host.AnswerAlert(true);
        Assert.True(session.Shows("== ScannerPage =="));
    }
}
