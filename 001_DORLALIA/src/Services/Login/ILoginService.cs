/*
 * Declares the authentication contract: password change, OpenID configuration fetch, provider
 * lookup by user name and client code, and login with an SSO flag. It also covers shared login,
 * automatic login by user ID, credential retrieval, second-factor code verification, and session
 * and user token checks. Logout comes from IBaseService.
 */
using DORLALIA.Models.Login;
using ELLETEC.Services;

namespace DORLALIA.Services.Login
{
    public interface ILoginService : IBaseService
    {
        public Task<ResultObject> ChangePassword(string oldPassword, string newPassword);

        public Task<OpenIDConfigurationModel> GetOpenIDConfiguration(string metaDataUrl);

        public Task<AuthenticationDescriptionModel> GetLoginProvider(string userName, string clientCode);

        public Task<bool> IsSessionTokenValid();

        public Task<LoginResultModel> Login(LoginRequestModel loginModel, bool isSso);

        public Task<bool> LoginShared(string firstName, string lastName, string clientCode, string accessToken);

        public Task<AutoLoginResult> PerformAutoLoginAsync(Guid userID);

        public Task RetrieveCredentials(string email, string clientCode);

        /// <summary>
        /// Unlike the other members, this is synchronous, so updating the client code gives the
        /// caller nothing to await.
        /// </summary>
        public void UpdateClientCode(string clientCode);

        public Task<bool> ValidateUserToken(string accessToken, string userName);

        public Task<SecondFactorResultModel> VerifyAuthCode(string authCode, string clientCode, string accessToken);
    }
}
