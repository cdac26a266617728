/*
 * Carries an entered password value; null or empty input becomes an empty string and leaves
 * SomethingEntered false.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Login
{
    public class LoginPasswordNotification : BaseMessage
    {
        public bool SomethingEntered { get; set; } = false;
        public string ValueEntered { get; set; } = "";

        public LoginPasswordNotification(string valueEntered = null)
        {
            ValueEntered = string.IsNullOrEmpty(valueEntered) ? string.Empty : valueEntered;
            SomethingEntered = !string.IsNullOrEmpty(ValueEntered);
        }
    }
}
