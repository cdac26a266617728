// Stand-in for the app's backend (the services under ServiceEndpointUrls.BaseAddress), which can't be
// had here. It answers every endpoint the app calls from the users, locations and persons in its data
// file, in the app's {Success, ErrorMessage, Data} envelope, and keeps the report-ins it receives.
using System.Collections.Concurrent;
using System.Text.Json;

namespace DORLALIA.Backend;

public class User
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string ClientCode { get; set; }
    public Guid PersonID { get; set; }
    public string Email { get; set; }
    /// <summary>Null for a password user, else the SSO provider type.</summary>
    public string Provider { get; set; }
    public bool Shared { get; set; }
    public string TwoFactorCode { get; set; }
    public bool MustChangePassword { get; set; }
}
public record Location(string ClientCode, Guid LocationID, string LocationName, string Coordinates,
                       bool EnforceGPSFence, double GPSFenceFeet, bool ManualEntry, bool ManualSearch);
public record Person(string ClientCode, Guid PersonID, string FirstName, string LastName, string BadgeID,
                     string Email, string MobilePhone, string Organization);
public record Data(List<User> Users, List<Location> Locations, List<Person> Persons);

public record PasswordReset(string Email, string ClientCode);

public record ReportIn(string ClientCode, string PersonId, string ScanTime, string BadgeId, Guid LocationID, bool IsIn,
                       string FName, string LName, string Organization, string MobilePhone, string Supervisor, string Email);

public record NamesBody(string FirstName, string LastName);
public record CodeBody(string AuthCode);
public record PasswordBody(string CurrentPassword, string NewPassword);
public record ResetBody(string Email, string ClientCode);

public static class BackendServer
{
    public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "data.json");

    /// <summary>Builds the server on 127.0.0.1 and the port (0: any free one).</summary>
    public static WebApplication Build(int port, string dataFile)
    {
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(dataFile));
        var reportIns = new ConcurrentQueue<ReportIn>();
        var passwordResets = new ConcurrentQueue<PasswordReset>();
        var ssoTokens = new ConcurrentDictionary<string, User>();
        // Issued tokens; a two-factor user's first token is only good for the second factor.
        var tokens = new ConcurrentDictionary<string, (User User, bool Pending)>();
        string Issue(User user, bool pending)
        {
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = (user, pending);
            return token;
        }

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
        string BearerToken(HttpRequest request) => request.Headers.Authorization.ToString().Replace("Bearer ", "").Trim();
        User Caller(HttpRequest request, bool pendingAllowed = false) =>
            tokens.TryGetValue(BearerToken(request), out var issued) && (pendingAllowed || !issued.Pending) ? issued.User : null;
        User UserNamed(string userName, string clientCode) => data.Users.FirstOrDefault(u =>
            u.UserName.Equals(userName.Trim(), StringComparison.OrdinalIgnoreCase) && u.ClientCode.Equals(clientCode.Trim(), StringComparison.OrdinalIgnoreCase));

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

        // Sign-in: the OAuth-style token request answers with the token or error fields, not the envelope.
        api.MapPost("token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            var user = UserNamed(form["username"].ToString(), ClientCode(request));
            // With the SSO header the password is a token the sign-in service issued to this user.
            var signedIn = request.Headers["isSSO"] == "true"
                ? ssoTokens.TryGetValue(form["password"].ToString(), out var ssoUser) && ssoUser == user
                : user?.Password != null && form["password"] == user.Password;
            if (user == null || form["grant_type"] != "password" || !signedIn)
                return Results.Json(new Dictionary<string, object> { ["error"] = "invalid_grant", ["error_description"] = "The user name or password is incorrect." }, statusCode: 400);
            var issued = DateTime.UtcNow;
            return Results.Json(new Dictionary<string, object>
            {
                ["access_token"] = Issue(user, user.TwoFactorCode != null), ["token_type"] = "bearer", ["expires_in"] = 86400,
                ["userName"] = user.UserName, ["personId"] = user.PersonID, ["shared"] = user.Shared,
                ["hasTwoFactorAuth"] = user.TwoFactorCode != null, ["mustChangePassword"] = user.MustChangePassword,
                ["sessionId"] = Guid.NewGuid(), [".issued"] = issued, [".expires"] = issued.AddDays(1)
            });
        });

        api.MapGet("account/GetLoginProvider", (HttpRequest request) =>
            UserNamed(Query(request, "userName"), ClientCode(request)) is not User user ? Failed("Unknown user")
            : user.Provider == null ? Ok(new { ProviderType = (string)null })
            : Ok(new
            {
                ProviderType = user.Provider, FlowType = "New", Scope = "openid profile email",
                ApplicationId = SignInService.ClientId, RedirectUrl = SignInService.RedirectUrl,
                MetadataAddress = $"{request.Scheme}://{request.Host}/sso/.well-known/openid-configuration"
            }));

        api.MapGet("account/ValidateToken", (HttpRequest request) =>
            tokens.TryGetValue(Query(request, "token"), out var issued) && issued.User.UserName.Equals(Query(request, "userName"), StringComparison.OrdinalIgnoreCase)
                ? Ok(true) : Failed("Invalid token"));

        api.MapPost("account/SharedLogin", (HttpRequest request, NamesBody body) =>
        {
            if (Caller(request) is not User user) return Results.Unauthorized();
            if (!user.Shared || string.IsNullOrWhiteSpace(body.FirstName) || string.IsNullOrWhiteSpace(body.LastName))
                return BadRequest("A shared sign-in needs the user's first and last name.");
            Console.WriteLine($"[shared-login] {user.UserName}: {body.FirstName} {body.LastName}");
            return Ok(true);
        });

        api.MapPost("account/fillSecondFactorPost", (HttpRequest request, CodeBody body) =>
        {
            if (Caller(request, pendingAllowed: true) is not User user) return Results.Unauthorized();
            return body.AuthCode == user.TwoFactorCode
                ? Ok(new Dictionary<string, object> { ["SessionId"] = Guid.NewGuid(), ["access_token"] = Issue(user, false) })
                : Failed("The code is not right.");
        });

        api.MapPost("account/ChangeUserPassword", (HttpRequest request, PasswordBody body) =>
        {
            if (Caller(request) is not User user) return Results.Unauthorized();
            if (body.CurrentPassword != user.Password) return Failed("The current password is not right.");
            user.Password = body.NewPassword;
            user.MustChangePassword = false;
            return Ok(true);
        });

        api.MapPost("account/ResetPass", (ResetBody body) =>
        {
            passwordResets.Enqueue(new PasswordReset(body.Email, body.ClientCode));
            Console.WriteLine($"[password-reset] {body.Email} ({body.ClientCode})");
            return Ok(true);
        });

        SignInService.Map(app, data, ssoTokens);

        // What the backend received, so a run can be checked.
        app.MapGet("/reportins", () => reportIns.ToArray());
        app.MapGet("/passwordresets", () => passwordResets.ToArray());
        return app;
    }
}
