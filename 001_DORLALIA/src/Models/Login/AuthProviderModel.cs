/*
 * Carries the settings that describe one authentication provider, such as its URLs, identifiers,
 * provider type and flow type.
 */
namespace DORLALIA.Models.Login
{
    public class AuthProviderModel
    {
        public string ApplicationID { get; set; } = "";
        public string EntityId { get; set; } = "";
        /// <summary>
        /// HostUrl and Scope have no initializer, so they start as null, while the other strings
        /// start empty.
        /// </summary>
        public string HostUrl { get; set; }
        public string LoginUrl { get; set; } = "";
        public string RedirectUrl { get; set; } = "";
        public string ProviderType { get; set; } = "";
        public string MetadataAddress { get; set; } = "";
        public string FlowType { get; set; } = "";
        public string Scope { get; set; }
    }
}
