/*
 * Message carrying the MAUI Graphics Color to apply to the Android status bar.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Display;

public class SetAndroidStatusBarColorCommand : BaseMessage
{
    public Microsoft.Maui.Graphics.Color NewColor { get; set; }

    public SetAndroidStatusBarColorCommand(Microsoft.Maui.Graphics.Color newColor)
    {
        NewColor = newColor;
    }
}
