/*
 * Holds the optional message text of a bad-request reply.
 */
namespace DORLALIA.Models.Http;

public class HttpBadRequestResponse
{
  public string? Message { get; set; }
}
