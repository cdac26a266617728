// Stand-in for the app's backend (the services under ServiceEndpointUrls.BaseAddress), which can't be
// had here. It answers every endpoint the app calls from the users, locations and persons in its data
// file, in the app's {Success, ErrorMessage, Data} envelope, and keeps the report-ins it receives.
using System.Collections.Concurrent;
using System.Text.Json;

namespace DORLALIA.Backend;

public record User(string UserName, string Password, string ClientCode, Guid PersonID, string Email);
public record Location(string ClientCode, Guid LocationID, string LocationName, string Coordinates,
                       bool EnforceGPSFence, double GPSFenceFeet, bool ManualEntry, bool ManualSearch);
public record Person(string ClientCode, Guid PersonID, string FirstName, string LastName, string BadgeID,
                     string Email, string MobilePhone, string Organization);
public record Data(List<User> Users, List<Location> Locations, List<Person> Persons);

public record ReportIn(string ClientCode, string PersonId, string ScanTime, string BadgeId, Guid LocationID, bool IsIn,
                       string FName, string LName, string Organization, string MobilePhone, string Supervisor, string Email);

public static class BackendServer
{
    public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "data.json");

    /// <summary>Builds the server on 127.0.0.1 and the port (0: any free one).</summary>
    public static WebApplication Build(int port, string dataFile)
    {
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile));
        var reportIns = new ConcurrentQueue<ReportIn>();
        var tokens = new ConcurrentDictionary<string, User>();

        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        var api = app.MapGroup("/services/API");

        IResult Ok(object data) => Results.Json(new { Success = true, ErrorMessage = (string)null, Data = data });
        IResult Failed(string message) => Results.Json(new { Success = false, ErrorMessage = message, Data = (object)null });
        IResult BadRequest(string message) => Results.Json(new { Message = message }, statusCode: 400);
        string ClientCode(HttpRequest request) => request.Headers["clientCode"].ToString();
        string Query(HttpRequest request, string name) => request.Query[name].ToString();
        User Caller(HttpRequest request) =>
            tokens.GetValueOrDefault(request.Headers.Authorization.ToString().Replace("Bearer ", "").Trim());

        api.MapGet("App/GetLocation", (HttpRequest request) =>
        {
            var location = data.Locations.FirstOrDefault(l => l.LocationID.ToString() == Query(request, "locationID")
                && l.ClientCode.Equals(ClientCode(request), StringComparison.OrdinalIgnoreCase));
            return location == null ? Failed("Location not found") : Ok(location);
        });

        api.MapPost("App/AddCheckIn", (HttpRequest request) =>
        {
            Guid.TryParse(Query(request, "locationID"), out var locationID);
            var reportIn = new ReportIn(ClientCode(request), Query(request, "personId"), Query(request, "scanTime"),
                Query(request, "badgeId"), locationID, Query(request, "isIn") == "True", Query(request, "fName"),
                Query(request, "lName"), Query(request, "organization"), Query(request, "mobilePhone"),
                Query(request, "supervisor"), Query(request, "email"));
            if (locationID == Guid.Empty)
                return BadRequest("A report-in needs a location.");
            if (reportIn.BadgeId == "" && reportIn.PersonId == "" && (reportIn.FName == "" || reportIn.LName == ""))
                return BadRequest("A report-in needs a badge, a person or a name.");
            reportIns.Enqueue(reportIn);
            Console.WriteLine($"[report-in] {JsonSerializer.Serialize(reportIn)}");
            return Ok(reportIns.Count);
        });

        api.MapGet("App/SearchPeople", (HttpRequest request) =>
        {
            var text = Query(request, "searchString");
            return Ok(data.Persons
                .Where(p => p.ClientCode.Equals(ClientCode(request), StringComparison.OrdinalIgnoreCase)
                    && text.Length > 0
                    && new[] { p.FirstName, p.LastName, $"{p.LastName}, {p.FirstName}", p.BadgeID }
                        .Any(value => value.Contains(text, StringComparison.OrdinalIgnoreCase)))
                .Select(p => new { p.PersonID, FullName = $"{p.LastName}, {p.FirstName}", SecurityID = p.BadgeID, Thumbnail = (string)null }));
        });

        api.MapGet("Persons/GetPersonFull", (HttpRequest request) =>
        {
            if (Caller(request) is not User caller) return Results.Unauthorized();
            var person = data.Persons.FirstOrDefault(p => p.PersonID.ToString() == Query(request, "serverID") && p.ClientCode == caller.ClientCode);
            return person == null ? Failed("Person not found") : Ok(new
            {
                ServerID = person.PersonID, person.FirstName, person.LastName, FullName = $"{person.FirstName} {person.LastName}",
                person.BadgeID, person.Email, person.MobilePhone, person.Organization
            });
        });

        api.MapGet("users/GetUserName", (HttpRequest request) =>
        {
            if (Caller(request) is not User caller) return Results.Unauthorized();
            var user = data.Users.FirstOrDefault(u => u.PersonID.ToString() == Query(request, "personID") && u.ClientCode == caller.ClientCode);
            return user == null ? Failed("User not found") : Ok(new[] { user.UserName });
        });

        // What the backend received, so a run can be checked.
        app.MapGet("/reportins", () => reportIns.ToArray());
        return app;
    }
}
