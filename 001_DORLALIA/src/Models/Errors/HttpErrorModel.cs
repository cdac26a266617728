/*
 * Holds an error body of code, message and status data; the message constructor fills in code
 * "unknown_error" and status 400.
 */
namespace DORLALIA.Models.Errors;

public class HttpErrorModel
{
  public string code { get; set; }
  public string message { get; set; }
  public HttpErrorDataModel data { get; set; }

  public HttpErrorModel()
  {

  }

  public HttpErrorModel(string message)
  {
    this.code = "unknown_error";
    this.message = message;
    data = new HttpErrorDataModel(400);
  }
}
