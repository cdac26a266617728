// Stand-in for the Android device: starts the app and reads what the user does, one command a line.
// Commands: show | tap TEXT | type N TEXT | scan TEXT | back | quit.
// An alert waits for the next line: yes (or ok) accepts it, anything else cancels it.
using DORLALIA.Host;

// The app reaches the backend through DORLALIA_BASE_ADDRESS; by default the stand-in on this machine.
if (Environment.GetEnvironmentVariable("DORLALIA_BASE_ADDRESS") == null)
    Environment.SetEnvironmentVariable("DORLALIA_BASE_ADDRESS", "http://127.0.0.1:5080/services/");
var dataFolder = Environment.GetEnvironmentVariable("HOST_DATA") ?? Path.Combine(Environment.CurrentDirectory, "host-data");
var host = new DeviceHost(dataFolder, Console.WriteLine);
host.Start();
Thread.Sleep(300);
host.Show().ForEach(Console.WriteLine);

string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (host.AlertOpen)
    {
        host.AnswerAlert(line is "yes" or "ok");
        continue;
    }
    var parts = line.Split(' ', 2);
    var rest = parts.Length > 1 ? parts[1] : "";
    bool done = parts[0] switch
    {
        "show" => Print(host.Show()),
        "tap" => host.Tap(rest),
        "type" => rest.Split(' ', 2) is [var n, var text] && int.TryParse(n, out var i) && host.Type(i, text),
        "scan" => host.Scan(rest),
        "back" => host.Back() || Say("[back] the app closes"),
        "quit" => Quit(),
        "" => true,
        _ => Say("commands: show | tap TEXT | type N TEXT | scan TEXT | back | quit"),
    };
    if (!done)
        Console.WriteLine($"[host] nothing on screen for: {line}");
    Thread.Sleep(300);
}

bool Print(List<string> lines) { lines.ForEach(Console.WriteLine); return true; }
bool Say(string text) { Console.WriteLine(text); return true; }
bool Quit() { Environment.Exit(0); return true; }
