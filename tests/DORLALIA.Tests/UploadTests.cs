/*
 * Each test saves a ReportInItem to the local table, sends UploadNextItemCommand, and then polls
 * the backend's report-ins through TestBackend. The tests check a normal upload, an offline wait
 * followed by a reconnect, and a refused upload. A fresh badge ID per item lets each test find
 * only its own record on the shared server.
 */
using DORLALIA.DeviceDB;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;

namespace DORLALIA.Tests;

public class UploadTests
{
    /// <summary>
    /// The item is saved before the command is sent, so it is already in the table when the upload
    /// starts.
    /// </summary>
    static ReportInItem Queue(AppSession session, Guid location)
    {
        var item = new ReportInItem
        {
            ClientCode = TestBackend.ClientCode, LocationID = location, BadgeID = Guid.NewGuid().ToString("N"),
            ScanTime = DateTime.UtcNow, FName = "Ann", LName = "Lee"
        };
        session.Host.OnUi(() => LocalTables.ReportInItems.Save(item));
        session.Host.OnUi(() => { AppMessenger.Shared.Send(new UploadNextItemCommand(), session); return 0; });
        return item;
    }

    /// <summary>
    /// Matches on BadgeID because the badge is the only field unique to this item.
    /// </summary>
    static bool Queued(AppSession session, ReportInItem item) =>
        session.Host.OnUi(() => LocalTables.ReportInItems.GetItemList().Any(i => i.BadgeID == item.BadgeID));

    [Fact]
    public void A_queued_report_in_reaches_the_server_with_its_own_client_code_and_leaves_the_table()
    {
        var session = AppSession.Start();

        var item = Queue(session, TestBackend.MainGate);

        Assert.True(session.Host.WaitUntil(() => TestBackend.ReportInWithBadge(item.BadgeID) != null));
        // The record is fetched again after the wait, so its fields can be compared.
        var received = TestBackend.ReportInWithBadge(item.BadgeID);
        // IsIn is expected to be true even though Queue never sets it.
        Assert.Equal((TestBackend.ClientCode, TestBackend.MainGate, "Ann", "Lee", true),
            (received.ClientCode, received.LocationID, received.FName, received.LName, received.IsIn));
        Assert.True(session.Host.WaitUntil(() => !Queued(session, item)));
    }

    [Fact]
    public void Offline_the_report_in_waits_and_goes_out_when_the_connection_returns()
    {
        Environment.SetEnvironmentVariable("HOST_NETWORK", "None");
        try
        {
            var session = AppSession.Start();
            // Dismisses the offline alert raised at startup.
            session.Host.AnswerAlert(true);

            var item = Queue(session, TestBackend.MainGate);
            // The pause gives an upload time to happen, so the two checks after it show that
            // nothing was sent.
            Thread.Sleep(500);
            Assert.Null(TestBackend.ReportInWithBadge(item.BadgeID));
            Assert.True(Queued(session, item));

            // Only the network changes here and no new command is sent, so the reconnect alone is
            // expected to start the upload.
            session.Host.OnUi(() => { session.Host.Network.Set(NetworkAccess.Internet); return 0; });

            Assert.True(session.Host.WaitUntil(() => TestBackend.ReportInWithBadge(item.BadgeID) != null && !Queued(session, item)));
        }
        finally
        {
            Environment.SetEnvironmentVariable("HOST_NETWORK", null);
        }
    }

    [Fact]
    public void A_report_in_the_server_refuses_stays_queued()
    {
        var session = AppSession.Start();

        // The empty location is expected to be refused by the server.
        var item = Queue(session, Guid.Empty);

        // Waits for the batch to end, and then sleeps briefly before checking that the item is
        // still queued.
        Assert.True(session.Host.WaitUntil(() => !session.Host.OnUi(() => App.UploadManager.IsUploadingBatch)));
        Thread.Sleep(500);
        Assert.Null(TestBackend.ReportInWithBadge(item.BadgeID));
        Assert.True(Queued(session, item));
    }
}
