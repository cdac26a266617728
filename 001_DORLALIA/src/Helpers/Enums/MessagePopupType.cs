/*
 * Popup styles numbered implicitly from Information = 0 to Error = 4.
 */
namespace DORLALIA.Helpers.Enums;

public enum MessagePopupType
{
    Information,
    Exclamation,
    Question,
    Warning,
    Error
}
