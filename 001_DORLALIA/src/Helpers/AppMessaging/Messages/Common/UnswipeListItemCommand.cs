/*
 * Payload-free message; receivers act on its type alone.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class UnswipeListItemCommand : BaseMessage
{
    public UnswipeListItemCommand() { }
}
