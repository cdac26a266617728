namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

// This class is used to pass the entered text as well as whether anything was entered.
// Anything not entered means the user canceled the request.
public class TextEnteredNotification : BaseMessage
{
    public bool WasEntered { get; set; } = false;
    public string TextValue { get; set; } = string.Empty;

    /// <summary>
    /// A null or empty argument gives WasEntered false and TextValue empty, never null.
    /// </summary>
    public TextEnteredNotification(string textValue = null)
    {
        WasEntered = !string.IsNullOrEmpty(textValue);
        TextValue = (string.IsNullOrEmpty(textValue) ? string.Empty : textValue);
    }
}
