/*
 * Holds the title, message and button text that Notify.DisplayAlert hands to alert handlers; the
 * full constructor defaults the button text to "OK".
 */
namespace DORLALIA.Helpers.Events
{
    public class DisplayAlertArgs : EventArgs
    {
        public string Title { get; set; } = "";
        public string Message { get; set; } = "";
        public string OkButtonText { get; set; } = "";

        public DisplayAlertArgs()
        {
        }
        public DisplayAlertArgs(string title, string message, string okButtonText = "OK")
        {
            Title = title;
            Message = message;
            OkButtonText = okButtonText;
        }
    }
}
