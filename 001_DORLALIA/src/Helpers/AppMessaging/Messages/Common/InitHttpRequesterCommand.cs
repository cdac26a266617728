/*
 * Message carrying a client code and an access token; both are stored exactly as passed, with no
 * null or empty checks.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class InitHttpRequesterCommand : BaseMessage
{
    public string ClientCode { get; set; }
    public string AccessToken { get; set; }

    public InitHttpRequesterCommand(string clientCode, string accessToken)
    {
        ClientCode = clientCode;
        AccessToken = accessToken;
    }
}
