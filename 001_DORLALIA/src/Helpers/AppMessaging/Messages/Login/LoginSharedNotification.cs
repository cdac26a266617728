/*
 * Carries a first and last name pair. Names are stored only when both are non-empty: given a first
 * name but an empty last name, SomethingEntered is false and both properties stay empty.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Login
{
    public class LoginSharedNotification : BaseMessage
    {
        public bool SomethingEntered { get; set; } = false;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;

        public LoginSharedNotification(string firstName = "", string lastName = "")
        {
            SomethingEntered = !string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName);
            if (SomethingEntered)
            {
                FirstName = firstName;
                LastName = lastName;
            }
        }
    }
}
