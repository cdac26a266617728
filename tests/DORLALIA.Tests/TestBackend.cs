using System.Net.Http.Json;
using System.Runtime.CompilerServices;
using DORLALIA.Backend;

namespace DORLALIA.Tests;

/// <summary>
/// The backend stand-in on a free loopback port, started before any test; the app reaches it
/// through its DORLALIA_BASE_ADDRESS setting.
/// </summary>
public static class TestBackend
{
    public static string Url { get; private set; }

    [ModuleInitializer]
    internal static void Start()
    {
        var server = BackendServer.Build(0, BackendServer.DefaultDataFile);
        server.StartAsync().GetAwaiter().GetResult();
        Url = server.Urls.First();
        Environment.SetEnvironmentVariable("DORLALIA_BASE_ADDRESS", Url + "/services/");
    }

    public static ReportIn[] ReportIns() =>
        new HttpClient().GetFromJsonAsync<ReportIn[]>(Url + "/reportins").GetAwaiter().GetResult();

    public static ReportIn ReportInWithBadge(string badge) => ReportIns().SingleOrDefault(r => r.BadgeId == badge);

    public const string ClientCode = "ACME";
    public static readonly Guid MainGate = Guid.Parse("8d2e6f0a-4b1c-4e7d-a9f3-5c6b7a8d9e01");
    public static readonly Guid LoadingDock = Guid.Parse("1a7b3c9d-2e4f-4a6b-8c0d-e1f2a3b4c5d6");
}
