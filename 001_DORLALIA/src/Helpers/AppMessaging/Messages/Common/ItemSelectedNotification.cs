/*
 * Message reporting one selection of any type. The constructor without an item marks nothing
 * selected; the item constructor sets WasSelected true even if the item passed is null or default.
 * IsParentSelection is passed through unchanged in both cases.
 */
namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class ItemSelectedNotification<TModel> : BaseMessage
{
    public TModel? ItemSelected { get; set; } = default(TModel);
    public bool WasSelected { get; set; } = false;
    public bool IsParentSelection { get; set; } = false;

    public ItemSelectedNotification(bool isParentSelection = false)
    {
        WasSelected = false;
        ItemSelected = default(TModel);
        IsParentSelection = isParentSelection;
    }

    public ItemSelectedNotification(TModel itemSelected, bool isParentSelection = false)
    {
        WasSelected = true;
        ItemSelected = itemSelected;
        IsParentSelection = isParentSelection;
    }
}
