namespace DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;

// The UploadNextItemCommand gets published to make it
// possible for other classes that need to upload
// an item in the AutoUploadQueue forcefully.
public class UploadNextItemCommand : BaseMessage
{
    /// <summary>
    /// Carries no data; receiving the message is the whole signal.
    /// </summary>
    public UploadNextItemCommand() { }
}
