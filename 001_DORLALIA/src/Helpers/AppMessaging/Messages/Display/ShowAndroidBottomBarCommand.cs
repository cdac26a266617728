/*
 * Payload-free message; the type itself is the instruction.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Display;

public class ShowAndroidBottomBarCommand : BaseMessage
{
    public ShowAndroidBottomBarCommand() { }
}
