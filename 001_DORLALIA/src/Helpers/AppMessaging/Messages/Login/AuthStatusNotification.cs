/*
 * Carries a login status and message to subscribers; an instance built without arguments starts as
 * NothingDone.
 */
using DORLALIA.Helpers.Enums;
using DORLALIA.Models.Login;

namespace DORLALIA.Helpers.AppMessaging.Messages.Login
{
    public class AuthStatusNotification : BaseMessage
    {
        public LoginStatusModel StatusModel = new()
        { Status = AuthStatus.NothingDone, Message = "Nothing Done" };

        public AuthStatusNotification()
        {
        }

        public AuthStatusNotification(LoginStatusModel statusModel)
        {
            StatusModel = statusModel;
        }

        public AuthStatusNotification(AuthStatus statusCode, string message)
        {
            StatusModel.Status = statusCode;
            StatusModel.Message = message;
        }

        public void SetLoginStatus(LoginStatusModel statusModel)
        {
            StatusModel = statusModel;
        }

        public void SetLoginStatus(AuthStatus statusCode, string message)
        {
            // After the model-taking constructor or SetLoginStatus(model), this overload writes
            // into that caller-supplied object, so the caller sees the change too.
            StatusModel.Status = statusCode;
            StatusModel.Message = message;
        }
    }
}
