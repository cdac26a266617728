/*
 * Holds one person's record for an incident: names, organization and position, phones, email,
 * badge, photo and scan status. The identifier is stored in the inherited ServerID rather than in
 * a field of its own. The assembled legal name and the mobile-phone check are computed and
 * excluded from JSON, so only stored values are serialized.
 */
using System.Text.Json.Serialization;
using DORLALIA.Models.Base;

namespace DORLALIA.Models.Person;

public class PersonModel : BaseModel
{
    /// <summary>
    /// Reads and writes ServerID from BaseModel. While ServerID is null, the getter returns the
    /// default Guid rather than null.
    /// </summary>
    public Guid PersonID
    {
        get => ServerID ?? default;
        set => ServerID = value;
    }

    public string FirstName { get; set; }
    public string MiddleName { get; set; }
    public string LastName { get; set; }

    [JsonIgnore]
    public string FullLegalName =>
        string.IsNullOrWhiteSpace(MiddleName)
            ? FirstName + " " + LastName
            : $"{FirstName} {MiddleName} {LastName}";

    public string NickName { get; set; }
    public string Suffix { get; set; }
    public Guid? OrganizationID { get; set; }
    public string? Organization { get; set; }
    public Guid? PositionID { get; set; }
    public string? Position { get; set; }

    public string? MobilePhone { get; set; }

    [JsonIgnore]
    public bool HasMobilePhone => !string.IsNullOrWhiteSpace(MobilePhone);

    public string EmergencyPhone { get; set; }
    public string Email { get; set; }
    public byte[]? Thumbnail { get; set; }
    public string BadgeID { get; set; }
    public Guid IncidentID { get; set; }
    public Guid? CheckInAreaID { get; set; }
    public bool AutoCheckIn { get; set; }
    public bool IsImageDeleted { get; set; }
    public bool OverrideBadge { get; set; }
    public DateTime? LastScan { get; set; } = null;
    public DateTime? Expire { get; set; } = null;
    public DateTime? BanDate { get; set; } = null;
    public string CompanyTitle { get; set; } = string.Empty;
    public string LastArea { get; set; } = string.Empty;
    /// <summary>
    /// Starts as the default Guid, not null.
    /// </summary>
    public Guid? LastAreaID { get; set; } = Guid.Empty;
    public string LastStatus { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
}
