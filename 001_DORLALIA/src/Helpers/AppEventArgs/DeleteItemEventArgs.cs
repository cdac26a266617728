/*
 * Carries the item chosen for deletion to event handlers, typed as object so any list item fits;
 * it is null when built without one.
 */
namespace DORLALIA.Helpers.AppEventArgs;

public class DeleteItemEventArgs : EventArgs
{
    public object SelectedItem { get; set; } = null;

    public DeleteItemEventArgs()
        : base()
    { }

    public DeleteItemEventArgs(object selectedItem)
        : this()
    {
        SelectedItem = selectedItem;
    }
}
