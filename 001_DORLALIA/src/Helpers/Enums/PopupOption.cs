/*
 * Popup results: None, Cancel, then Option1 to Option6, with values 0 to 7.
 */
namespace DORLALIA.Helpers.Enums;

public enum PopupOption
{
    None,
    Cancel,
    Option1,
    Option2,
    Option3,
    Option4,
    Option5,
    Option6
}
