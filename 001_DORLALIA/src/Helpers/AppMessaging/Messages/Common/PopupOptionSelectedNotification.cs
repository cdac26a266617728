/*
 * Message reporting a popup choice. The OptionSelected setter keeps WasSelected in step, making it
 * true for any option other than PopupOption.None, so the default constructor reports nothing
 * selected.
 */
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class PopupOptionSelectedNotification : BaseMessage
{
    public PopupOption OptionSelected
    {
        get => _optionSelected;
        set
        {
            _optionSelected = value;
            WasSelected = (value != PopupOption.None);
        }
    }

    public bool WasSelected { get; set; } = false;

    private PopupOption _optionSelected = PopupOption.None;

    public PopupOptionSelectedNotification(PopupOption optionSelected = PopupOption.None)
    {
        OptionSelected = optionSelected;
    }
}
