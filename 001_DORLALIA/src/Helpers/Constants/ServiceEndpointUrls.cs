/*
 * Builds the backend's API endpoints by joining BaseApiAddress with a relative path. The base
 * address is read from the environment once, when the class is first initialized, so changing the
 * variable later has no effect.
 */
using DORLALIA.Helpers.APIEndpoints;

namespace DORLALIA.Helpers.Constants
{
    public class ServiceEndpointUrls
    {
        /// <summary>
        /// This must stay declared first, because the shared endpoints below are initialized in
        /// text order and read it through BaseApiAddress. Its trailing slash is the only separator
        /// before "API". The setting DORLALIA_BASE_ADDRESS, when given, takes the built-in address's place.
        /// </summary>
        public static readonly string BaseAddress = Environment.GetEnvironmentVariable("DORLALIA_BASE_ADDRESS") ?? "https://test.app-backend.example/services/";

        public static string BaseApiAddress => BaseAddress + "API";

        /// <summary>
        /// Expression-bodied endpoints create a new APIEndpoint on every read, so each caller gets
        /// its own instance.
        /// </summary>
        public static APIEndpoint Login => new APIEndpoint(BaseApiAddress, "token");

        public static APIEndpoint ValidateToken => new APIEndpoint(BaseApiAddress, "account/ValidateToken");

        public static APIEndpoint ValidateSSOToken => new APIEndpoint(BaseApiAddress, "account/ValidateSSOToken");

        public static APIEndpoint GetLoginProvider => new APIEndpoint(BaseApiAddress, "account/GetLoginProvider");

        public static APIEndpoint GetUserProviderData => new APIEndpoint(BaseApiAddress, "account/GetUserLoginProviderData");

        public static APIEndpoint RetrieveCredentials => new APIEndpoint(BaseApiAddress, "account/ResetPass");

        public static APIEndpoint SharedLogin => new APIEndpoint(BaseApiAddress, "account/SharedLogin");

        public static APIEndpoint TwoFactorAuthUrl => new APIEndpoint(BaseApiAddress, "account/fillSecondFactorPost");

        public static APIEndpoint ChangePassword => new APIEndpoint(BaseApiAddress, "account/ChangeUserPassword");

        /// <summary>
        /// Endpoints with an initializer are built once, and the same instance is returned to every
        /// caller, so any change made to one is seen by all later users.
        /// </summary>
        public static APIEndpoint GetServerDocs { get; } = new APIEndpoint(BaseApiAddress, "documentation/xmldocumentation.xml");

        public static APIEndpoint GetMasterCode { get; } = new APIEndpoint(BaseApiAddress, "masterdata/GetMasterDbClientCode");

        public static APIEndpoint GetLocation { get; } = new APIEndpoint(BaseApiAddress, "App/GetLocation");

        public static APIEndpoint AddCheckIn { get; } = new APIEndpoint(BaseApiAddress, "App/AddCheckIn");

        /// <summary>
        /// Same path as AddCheckIn, but a separate instance.
        /// </summary>
        public static APIEndpoint AddCheckInOpen { get; } = new APIEndpoint(BaseApiAddress, "App/AddCheckIn");

        /// <summary>
        /// The default includePicture=false is applied to each fresh instance; SearchPerson and
        /// PersonnelSearch build identical endpoints.
        /// </summary>
        public static APIEndpoint SearchPerson => new APIEndpoint(BaseApiAddress, "App/SearchPeople").SetDefaultParam("includePicture", false);

        public static APIEndpoint GetPersonFull => new APIEndpoint(BaseApiAddress, "Persons/GetPersonFull");

        public static APIEndpoint GetUsernameFromPersonID => new APIEndpoint(BaseApiAddress, "users/GetUserName");

        public static APIEndpoint PersonnelSearch => new APIEndpoint(BaseApiAddress, "App/SearchPeople").SetDefaultParam("includePicture", false);
    }
}
