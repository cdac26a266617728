/*
 * Carries the item chosen for editing to handlers as object; it is null when the parameterless
 * constructor is used.
 */
namespace DORLALIA.Helpers.AppEventArgs;

public class EditItemEventArgs : EventArgs
{
    public object SelectedItem { get; set; } = null;

    public EditItemEventArgs()
        : base()
    { }

    public EditItemEventArgs(object selectedItem)
        : this()
    {
        SelectedItem = selectedItem;
    }
}
