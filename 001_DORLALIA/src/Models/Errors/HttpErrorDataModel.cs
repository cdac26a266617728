/*
 * Wraps an HTTP status code; the parameterless constructor leaves it at 0 for deserializers.
 */
using System.Text.Json.Serialization;


namespace DORLALIA.Models.Errors;
public class HttpErrorDataModel
{
  public int status { get; set; }

  public HttpErrorDataModel()
  {

  }

  public HttpErrorDataModel(int status)
  {
    this.status = status;
  }

}
