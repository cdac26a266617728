/*
 * Message carrying a list of view models after a change. The List constructor keeps the caller's
 * list and sets WasUpdated only when it is non-null. The ObservableCollection and IEnumerable
 * overloads copy into a new List via ToList, so WasUpdated is always true there, and a null
 * argument throws.
 */
using DORLALIA.ViewModels;
using System.Collections.ObjectModel;

namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class ListUpdatedNotification<TModel> : BaseMessage
    where TModel : PropertyChangedViewModel, new()
{
    public bool WasUpdated { get; set; } = false;
    public List<TModel>? UpdatedList { get; set; } = null;

    public ListUpdatedNotification()
    {
        WasUpdated = false;
        UpdatedList = null;
    }

    public ListUpdatedNotification(List<TModel> updatedList)
    {
        UpdatedList = updatedList;
        WasUpdated = (UpdatedList is not null);
    }

    public ListUpdatedNotification(ObservableCollection<TModel> updatedList)
    {
        UpdatedList = updatedList.ToList<TModel>();
        WasUpdated = (UpdatedList is not null);
    }

    public ListUpdatedNotification(IEnumerable<TModel> updatedList)
    {
        UpdatedList = updatedList.ToList<TModel>();
        WasUpdated = (UpdatedList is not null);
    }
}
