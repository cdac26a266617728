namespace DORLALIA.Models.Login;

/// <summary>
/// Sign-in credentials; the constructor trims the user name and client code, so a null one throws.
/// </summary>
public class LoginRequestModel
{

  public string Username { get; set; }
  public string Password { get; set; }
  public string ClientCode { get; set; }

  /// <summary>
  /// Password is kept as typed, since leading or trailing spaces can belong to it.
  /// </summary>
  public LoginRequestModel(string username, string password, string clientCode)
  {
    Username = username.Trim();
    Password = password;
    ClientCode = clientCode.Trim();
  }

}
