namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

// The ShowPleaseWaitCommand is used
// to show the popup and pass the text to display.
public class ShowPleaseWaitCommand : BaseMessage
{
    public string PleaseWaitText { get; set; }

    /// <summary>
    /// Default text used when the sender passes none.
    /// </summary>
    public ShowPleaseWaitCommand()
    {
        PleaseWaitText = "Please Wait...";
    }

    public ShowPleaseWaitCommand(string pleaseWaitText)
    {
        PleaseWaitText = pleaseWaitText;
    }
}
