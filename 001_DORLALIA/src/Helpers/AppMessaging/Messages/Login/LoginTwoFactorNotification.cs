namespace DORLALIA.Helpers.AppMessaging.Messages.Login;

// This class is used to pass the entered code as well as whether anything was entered.
// Anything not entered will code will most likely means the user canceled the request.
public class LoginTwoFactorNotification : BaseMessage
{
    /// <summary>
    /// SomethingEntered is set only from the constructor argument; an empty or default value leaves
    /// it false and ValueEntered empty.
    /// </summary>
    public bool SomethingEntered { get; set; } = false;
    public string ValueEntered { get; set; } = string.Empty;

    public LoginTwoFactorNotification(string valueEntered = "")
    {
        SomethingEntered = !string.IsNullOrEmpty(valueEntered);

        if (SomethingEntered)
            ValueEntered = valueEntered;
    }
}
