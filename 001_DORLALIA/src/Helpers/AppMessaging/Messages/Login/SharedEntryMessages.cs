/*
 * Defines login-flow messages, each derived from BaseMessage, that carry what the user typed into
 * a password, name or two-factor field, or whether a password change happened. The entry messages
 * compute SomethingEntered in their constructors from the text passed in, so receivers can test
 * the flag instead of checking strings.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Login
{
    public class PasswordChangedNotification : BaseMessage
    {
        public PasswordChangedNotification(bool wasChanged = false)
        {
            WasChanged = wasChanged;
        }

        public bool WasChanged { get; set; } = false;
    }

    public class PasswordEntryNotification : BaseMessage
    {
        public PasswordEntryNotification(string valueEntered)
        {
            ValueEntered = valueEntered;
            SomethingEntered = !string.IsNullOrEmpty(ValueEntered);
        }

        public bool SomethingEntered { get; set; } = false;

        public string ValueEntered { get; set; } = "";
    }

    public class SharedLoginEntryNotification : BaseMessage
    {
        public SharedLoginEntryNotification(string firstName = "", string lastName = "")
        {
            // Both names must be non-empty. If only one is given, the flag stays false and both
            // names keep their empty defaults.
            SomethingEntered = (!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName));
            
            if (SomethingEntered)
            {
                FirstName = firstName;
                LastName = lastName;
            }
        }

        public bool SomethingEntered { get; set; } = false;
        
        public string FirstName { get; set;} = string.Empty;
        
        public string LastName { get; set; } = string.Empty;
    }

    public class TwoFactorEntryNotification : BaseMessage
    {
        public TwoFactorEntryNotification(string valueEntered = null)
        {
            ValueEntered = valueEntered;
            // With the default null argument, ValueEntered becomes null rather than the empty
            // initializer, and SomethingEntered is false.
            SomethingEntered = !string.IsNullOrEmpty(ValueEntered);
        }

        public bool SomethingEntered { get; set; } = false;

        public string ValueEntered { get; set; } = "";
    }
}
