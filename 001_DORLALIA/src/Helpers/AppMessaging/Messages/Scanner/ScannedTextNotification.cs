/*
 * Carries scanned text; WasScanned is computed on each read, so it follows later changes to
 * ScannedValue.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Scanner
{
    public class ScannedTextNotification : BaseMessage
    {
        public bool WasScanned => !string.IsNullOrEmpty(ScannedValue);
        public string ScannedValue { get; set; } = "";

        public ScannedTextNotification(string scannedValue = "")
        {
            ScannedValue = scannedValue;
        }
    }
}
