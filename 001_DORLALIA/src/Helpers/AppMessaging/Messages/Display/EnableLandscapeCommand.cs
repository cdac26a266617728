/*
 * Message with landscape permissions per device class. By default tablets are allowed and phones
 * are not, and the two-argument form keeps tablets allowed unless told otherwise.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Display;

public class EnableLandscapeCommand : BaseMessage
{
    public bool AllowPhones { get; set; } = false;
    public bool AllowTablets { get; set; } = true;

    public EnableLandscapeCommand()
    {
        AllowPhones = false;
        AllowTablets = true;
    }

    public EnableLandscapeCommand(bool allowPhones, bool allowTablets = true)
    {
        AllowPhones = allowPhones;
        AllowTablets = allowTablets;
    }
}
