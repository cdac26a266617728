namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

// The HidePleaseWaitCommand is used
// to hide the popup.
public class HidePleaseWaitCommand : BaseMessage
{
    /// <summary>
    /// Carries no data; receiving the message is the whole signal.
    /// </summary>
    public HidePleaseWaitCommand() { }
}
