/*
 * Message reporting a multi-item selection. Without a list, it carries an empty list and
 * WasSelected false. The list constructor sets WasSelected true even for an empty list and keeps
 * the caller's list rather than a copy.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class ListSelectedNotification<TModel> : BaseMessage
{
    public bool WasSelected { get; set; } = false;
    public List<TModel> ListSelected { get; set; } = new List<TModel>();
    public bool IsParentSelection { get; set; } = false;

    public ListSelectedNotification(bool isParentSelection = false)
    {
        WasSelected = false;
        ListSelected = new List<TModel>();
        IsParentSelection = isParentSelection;
    }

    public ListSelectedNotification(List<TModel> listSelected, bool isParentSelection = false)
    {
        WasSelected = true;
        ListSelected = listSelected;
        IsParentSelection = isParentSelection;
    }
}
