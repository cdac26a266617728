// Stand-in for the app's backend: dotnet run --project stubs/Backend -- PORT [DATAFILE]
using DORLALIA.Backend;

var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
var app = BackendServer.Build(port, args.Length > 1 ? args[1] : BackendServer.DefaultDataFile);
Console.WriteLine($"[backend] listening on http://127.0.0.1:{port}/services/");
app.Run();
