namespace DORLALIA.Helpers.AppMessaging.Messages.AutoUpload;

// The ItemUploadedNotification gets published
// when an item in the AutoUploadQueue gets uploaded successfully.
public class ItemUploadedNotification : BaseMessage
{
    /// <summary>
    /// Stored as given; 0 is also the default when no count is passed.
    /// </summary>
    public int ItemsRemaining { get; set; } = 0;

    public ItemUploadedNotification(int itemsRemaining = 0)
    {
        ItemsRemaining = itemsRemaining;
    }
}
