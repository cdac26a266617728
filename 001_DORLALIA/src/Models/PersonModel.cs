/*
 * Holds the same person fields as the model in the Person namespace, but as a plain class with no
 * base type, no identifier property and no computed names, so every value here is stored and
 * serialized exactly as set.
 */
using System.Text.Json.Serialization;
using DORLALIA.Models.Base;

namespace DORLALIA.Models
{
    public class PersonModel
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string NickName { get; set; }
        public string Suffix { get; set; }
        public Guid? OrganizationID { get; set; }
        public string? Organization { get; set; }
        public Guid? PositionID { get; set; }
        public string? Position { get; set; }
        public string? MobilePhone { get; set; }
        public string EmergencyPhone { get; set; }
        public string Email { get; set; }
        public byte[]? Thumbnail { get; set; }
        public string BadgeID
        {
            get;
            set;
        }
        public Guid IncidentID { get; set; }
        public Guid? CheckInAreaID { get; set; }
        public bool AutoCheckIn { get; set; }
        public bool IsImageDeleted { get; set; }
        public bool OverrideBadge { get; set; }

        /// <summary>
        /// The scan, expiry and ban times start as null, meaning not recorded. The string fields
        /// below start as empty strings rather than null.
        /// </summary>
        public DateTime? LastScan { get; set; } = null;
        public DateTime? Expire { get; set; } = null;
        public DateTime? BanDate { get; set; } = null;
        public string CompanyTitle { get; set; } = string.Empty;
        public string LastArea { get; set; } = string.Empty;
        /// <summary>
        /// Starts as the default Guid, not null, so it reads as having a value until one is set.
        /// </summary>
        public Guid? LastAreaID { get; set; } = Guid.Empty;
        public string LastStatus { get; set; } = string.Empty;
        public string FullName { get; set; } = string.Empty;
    }
}
