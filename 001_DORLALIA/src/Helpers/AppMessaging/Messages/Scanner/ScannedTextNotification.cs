namespace DORLALIA.Helpers.AppMessaging.Messages.Scanner
{
    /// <summary>
    /// Not a BaseMessage, so AppMessenger's constrained methods cannot carry it.
    /// </summary>
    public class ScannedTextNotification : IAppMessage
    {
        public bool WasScanned => !string.IsNullOrEmpty(ScannedValue);
        public string ScannedValue { get; set; } = "";

        public ScannedTextNotification(string scannedValue = "")
        {
            ScannedValue = scannedValue;
        }
    }
}
