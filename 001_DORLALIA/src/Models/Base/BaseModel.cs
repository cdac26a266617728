/*
 * ItemID aliases ServerID, so setting either sets both, and IsSelected goes through the inherited
 * SetValue and stays out of Newtonsoft JSON.
 */
using Newtonsoft.Json;

namespace DORLALIA.Models.Base;

public class BaseModel : PropertyChangedModel
{
  public virtual Guid? ServerID { get; set; }

  public virtual Guid? ItemID { get => ServerID; set => ServerID = value; }

  private bool _isSelected = false;

  [JsonIgnore]
  public virtual bool IsSelected { get => _isSelected; set => SetValue(ref _isSelected, value); }
}
