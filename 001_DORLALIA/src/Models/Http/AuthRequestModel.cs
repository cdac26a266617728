/*
 * Holds sign-in credentials; the constructor trims all three inputs, password included, so a null
 * argument throws.
 */
namespace DORLALIA.Models.Http;

public class AuthRequestModel
{
  public string Username { get; set; }
  public string Password { get; set; }
  public string ClientCode { get; set; }

  public AuthRequestModel(string username, string password, string clientCode)
  {
    Username = username.Trim();
    Password = password.Trim();
    ClientCode = clientCode.Trim();
  }
}
