/*
 * Reports the outcome of an automatic sign-in: user names plus flags for login, share
 * confirmation, two-factor confirmation and license. Defaults are empty strings and false.
 */
using System.Text.Json.Serialization;

namespace DORLALIA.Models.Login;

public class AutoLoginResult
{
  public string Username { get; set; } = "";
  public string UserFirstName { get; set; } = "";
  public string UserLastName { get; set; } = "";
  public string UserFullName { get; set; } = "";
  public bool IsLoggedIn { get; set; } = false;
  public bool HasConfirmedShare { get; set; } = false;
  public bool HasConfirmedTwoAuth { get; set; } = false;
  public bool HasLicense { get; set; } = false;

  public AutoLoginResult() { }
  /// <summary>
  /// Takes four strings, then four booleans, in that order; swapped arguments of the same type
  /// still compile, so call sites must keep this order.
  /// </summary>
  public AutoLoginResult(string username, string firstName, string lastName, string fullName, bool isLoggedIn, bool hasConfirmedShare, bool hasConfirmedTwoAuth, bool hasLicense)
  {
    Username = username;
    UserFirstName = firstName;
    UserLastName = lastName;
    UserFullName = fullName;
    IsLoggedIn = isLoggedIn;
    HasConfirmedShare = hasConfirmedShare;
    HasConfirmedTwoAuth = hasConfirmedTwoAuth;
    HasLicense = hasLicense;
  }
}
