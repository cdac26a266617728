/*
 * Holds an external sign-in provider's settings as plain strings: ids, login and redirect
 * addresses, provider and flow types, metadata, host, scope and alternate domain.
 */
namespace DORLALIA.Models.Login;

public class AuthenticationDescriptionModel
{
  public string ApplicationId { get; set; }
  public string EntityId { get; set; }
  public string LoginUrl { get; set; }
  public string RedirectUrl { get; set; }
  public string ProviderType { get; set; }
  public string MetadataAddress { get; set; }
  public string FlowType { get; set; }
  public string HostUrl { get; set; }
  public string Scope { get; set; }
  public string AltDomain { get; set; }
}
