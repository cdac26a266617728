using System.Globalization;
using DORLALIA.Helpers.AppMessaging;
using DORLALIA.Helpers.AppStates;
using DORLALIA.Host;
using DORLALIA.Views.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DORLALIA.Tests;

/// <summary>
/// The app started by the host stand-in, as on a phone, with a fresh data folder. One app at a
/// time: the app keeps its state in statics, which a new session clears as a new process would.
/// </summary>
public sealed class AppSession
{
    public DeviceHost Host { get; }
    public List<string> Output { get; } = new();

    AppSession(DeviceHost host) => Host = host;

    public static AppSession Start(string deviceCulture = "en-US", Action<string> dataFolderSetup = null)
    {
        AppMessenger.Shared.Reset();
        ScanState.Reset();
        App.Location = null;
        App.ClientCode = string.Empty;
        App.AccessToken = string.Empty;
        WaitNotificationManager._pleaseWaitPopup = null;
        WaitNotificationManager.nestLevel = 0;
        Mopups.Services.MopupService.Instance.PopAllAsync();

        var folder = Path.Combine(Path.GetTempPath(), "dorlalia-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        dataFolderSetup?.Invoke(folder);
        AppSession session = null;
        var host = new DeviceHost(folder, line => { lock (session.Output) session.Output.Add(line); });
        session = new AppSession(host);
        host.OnUi(() => CultureInfo.CurrentCulture = new CultureInfo(deviceCulture));
        host.Start();
        return session;
    }

    /// <summary>Waits until the top page shows the text.</summary>
    public bool Shows(string text, int timeoutMs = 10000) =>
        Host.WaitUntil(() => Host.Show().Any(line => line.Contains(text)), timeoutMs);

    public bool Printed(string text, int timeoutMs = 10000) =>
        Host.WaitUntil(() => Count(text) > 0, timeoutMs);

    public int Count(string text)
    {
        lock (Output) return Output.Count(line => line.Contains(text));
    }

    /// <summary>Taps the button, which must be on screen.</summary>
    public void Tap(string text) => Assert.True(Host.Tap(text), $"no button '{text}'");

    /// <summary>Opens the scanner from the home screen.</summary>
    public void OpenScanner()
    {
        Assert.True(Shows("[Scan New Location]") || Shows("[Scan Person]"));
        Tap(Host.Show().Any(l => l.Contains("[Scan Person]")) ? "Scan Person" : "Scan New Location");
        Assert.True(Shows("== ScannerPage =="));
    }

    /// <summary>Holds the code before the camera until the scanner takes it (it vibrates).</summary>
    public void ScanCode(string text)
    {
        var taken = Count("[vibrate]");
        Assert.True(Host.WaitUntil(() => { Host.Scan(text); return Count("[vibrate]") > taken; }, 10000), $"scanner never took {text}");
    }

    /// <summary>A location's QR code: a URL whose last segment is Base64 of "clientCode:locationGuid".</summary>
    public static string LocationCode(string clientCode, Guid location) =>
        "https://scanhub.example/l/" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes($"{clientCode}:{location}"));
}
