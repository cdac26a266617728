/*
 * Base for every messenger payload; AppMessenger.Send fills Sender before delivery.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages
{
    public class BaseMessage
    {
        public object? Sender { get; set; } = null;
    }
}
