/*
 * Reports the outcome of a login attempt: a status code, a message, the client code, whether the
 * legacy path was used, and the response.
 */
using DORLALIA.Models.Http;
using R = DORLALIA.Resources.Localization.AppStrings;
using DORLALIA.Helpers.AppSettings;
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Models.Login
{
    public class AuthStatusModel
    {
        public bool IsLegacyLogin { get; set; } = true;

        public AuthResponseModel LoginResult { get; set; } = new AuthResponseModel();

        /// <summary>
        /// This is read from Settings whenever an instance is created. The four-argument
        /// constructor then overwrites it, because initializers run before the constructor body;
        /// LoginResult keeps its fresh empty response in both constructors.
        /// </summary>
        public string ClientCode { get; set; } = Settings.ClientCode;

        public AuthStatus StatusCode { get; set; } = AuthStatus.NothingDone;

        public string Message { get; set; } = R.NothingDone;

        public AuthStatusModel()
        {
        }

        public AuthStatusModel(string clientCode, AuthStatus statusCode, string message, bool isLegacyLogin)
        {
            ClientCode = clientCode;
            StatusCode = statusCode;
            Message = message;
            IsLegacyLogin = isLegacyLogin;
        }
    }
}
