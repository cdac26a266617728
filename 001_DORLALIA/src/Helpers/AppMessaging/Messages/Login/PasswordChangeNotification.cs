namespace DORLALIA.Helpers.AppMessaging.Messages.Login;

// This class is used to pass whether the password was changed.
public class PasswordChangeNotification : BaseMessage
{
    /// <summary>
    /// True only when the sender passes true; the parameterless form reports no change.
    /// </summary>
    public bool WasChanged { get; set; } = false;

    public PasswordChangeNotification(bool wasChanged = false)
    {
        WasChanged = wasChanged;
    }
}
