/*
 * Message carrying the MAUI Graphics Color to apply to the Android bottom bar.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Display;

public class SetAndroidBottomBarColorCommand : BaseMessage
{
    public Microsoft.Maui.Graphics.Color NewColor { get; set; }

    public SetAndroidBottomBarColorCommand(Microsoft.Maui.Graphics.Color newColor)
    {
        NewColor = newColor;
    }
}
