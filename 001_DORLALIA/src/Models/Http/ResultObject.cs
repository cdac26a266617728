/*
 * Carries a call's outcome: a success flag, error text, an optional header id and an untyped
 * payload read back through GetData.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;
namespace DORLALIA.Models.Http;

public class ResultObject
{
  public Guid? HeaderId { get; set; }
  public bool Success { get; set; }
  public string ErrorMessage { get; set; }
  public object Data { get; set; }

  /// <summary>
  /// Depends only on ErrorMessage, so Success false with no message still reports no errors.
  /// </summary>
  public virtual bool HasErrors => !string.IsNullOrEmpty(ErrorMessage);

  public ResultObject()
  {

  }
  public ResultObject(object data)
  {
    this.Success = true;
    this.ErrorMessage = null;
    this.Data = data;
  }

  public ResultObject(bool success, string errorMessage, object data = null)
  {
    this.Success = success;
    this.ErrorMessage = errorMessage;
    this.Data = data;
  }

  /// <summary>
  /// Deserializes Data.ToString() with Newtonsoft, so Data must render as JSON text, such as a JSON
  /// string or a JToken; null Data gives default(T).
  /// </summary>
  public T GetData<T>()
  {
    if (Data != null)
    {
      return JsonConvert.DeserializeObject<T>(Data.ToString());
    }
    else
      return default;
  }
}
