/*
 * Message carrying a keyboard height; the constructor leaves KeyboardHeight at 0, so senders
 * assign it afterwards.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class KeyboardShownNotification : BaseMessage
{
    public double KeyboardHeight { get; set; }

    public KeyboardShownNotification() : base() { }
}
