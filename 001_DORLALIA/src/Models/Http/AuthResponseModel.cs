/*
 * Holds an authentication reply with token, session, person and account details plus error text.
 * Every field starts at an empty or sentinel value, such as DateTime.MinValue, Guid.Empty or
 * UserAccountType.Invalid, so unset fields can be recognized.
 */
using System.Text.Json;
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Models.Http;

public class AuthResponseModel
{
  public string ID { get; set; } = "";
  public string AccessToken { get; set; } = "";
  public string SessionID { get; set; } = "";
  public DateTime ExpirationDate { get; set; } = DateTime.MinValue;
  public Guid PersonID { get; set; } = Guid.Empty;
  public string ClientCode { get; set; } = "";
  public bool SharedAccount { get; set; } = false;
  public bool IsTwoFactor { get; set; } = false;
  public bool MustChangePassword { get; set; } = false;
  public UserAccountType AccountType { get; set; } = UserAccountType.Invalid;
  public string Error { get; set; } = "";
  public string ErrorDescription { get; set; } = "";

}
