/*
 * Tracks sign-in progress, starting as a legacy login with status NothingDone and an empty,
 * non-null LoginResult.
 */
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Models.Login;

public class LoginStatusModel
{
  public bool IsLegacyLogin { get; set; } = true;
  public LoginResultModel LoginResult { get; set; } = new LoginResultModel();
  public string DomainName { get; set; }
  public AuthStatus Status { get; set; } = AuthStatus.NothingDone;
  public string Message { get; set; } = "Nothing Done";

}
