namespace DORLALIA.Models.Login;

/// <summary>
/// Sign-in credentials; the constructor trims every field, so a null argument throws.
/// </summary>
public class LoginRequestModel
{

  public string Username { get; set; }
  public string Password { get; set; }
  public string ClientCode { get; set; }

  /// <summary>
  /// Password is trimmed too, so leading or trailing spaces never reach the server.
  /// </summary>
  public LoginRequestModel(string username, string password, string clientCode)
  {
    Username = username.Trim();
    Password = password.Trim();
    ClientCode = clientCode.Trim();
  }

}
