/*
 * Message that carries an updated model, or none. WasUpdated is computed from UpdatedItem being
 * non-null, so assigning UpdatedItem later changes it too.
 */
using DORLALIA.Models.Base;

namespace DORLALIA.Helpers.AppMessaging.Messages.Common;

public class DataUpdatedNotification<TModel> : BaseMessage
    where TModel : BaseModel, new()
{
    public bool WasUpdated => UpdatedItem is not null;

    public TModel? UpdatedItem { get; set; } = null;

    public DataUpdatedNotification()
    {
        UpdatedItem = null;
    }

    public DataUpdatedNotification(TModel updatedItem)
    {
        UpdatedItem = updatedItem;
    }
}
