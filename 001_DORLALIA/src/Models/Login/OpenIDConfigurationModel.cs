/*
 * Holds an OpenID Connect discovery document: endpoint addresses as strings, supported-value lists
 * as string sequences and capability flags as booleans. There are no name attributes, so matching
 * the document's snake_case keys depends on the serializer's naming settings.
 */
namespace DORLALIA.Models.Login;

public class OpenIDConfigurationModel
{
  public string Issuer { get; set; }
  public string AuthorizationEndpoint { get; set; }
  public string TokenEndpoint { get; set; }
  public string RevocationEndpoint { get; set; }
  public string UserInfoEndpoint { get; set; }
  public string IntrospectionEndpoint { get; set; }
  public string JwksUrl { get; set; }
  public string RegistrationEndpoint { get; set; }
  /// <summary>
  /// The three endpoints with a Ping prefix stay null when the document lacks them, like every
  /// other string here.
  /// </summary>
  public string PingRevokedSrisEndpoint { get; set; }
  public string PingSessionManagementSrisEndpoint { get; set; }
  public string PingEndSessionEndpoint { get; set; }
  public string DeviceAuthorizationEndpoint { get; set; }

  /// <summary>
  /// Lists absent from the document stay null rather than empty, so callers must check them before
  /// enumerating.
  /// </summary>
  public IEnumerable<string> ScopesSupported { get; set; }
  public IEnumerable<string> ClaimsSupported { get; set; }
  public IEnumerable<string> ResponseTypesSupported { get; set; }
  public IEnumerable<string> ResponseModesSupported { get; set; }
  public IEnumerable<string> GrantTypesSupported { get; set; }
  public IEnumerable<string> SubjectTypesSupported { get; set; }
  public IEnumerable<string> EndpointAuthSigningAlgValuesSupported { get; set; }
  public IEnumerable<string> ClaimTypesSupported { get; set; }
  /// <summary>
  /// A missing flag reads as false and can't be told apart from an explicit false.
  /// </summary>
  public bool ClaimsParameterSupported { get; set; }
  public bool RequestParameterSupported { get; set; }
  public bool RequestUriParameterSupported { get; set; }
  public IEnumerable<string> RequestObjectSigningAlgValuesSupported { get; set; }
  public IEnumerable<string> IdTokenSigningAlgValuesSupported { get; set; }
  public IEnumerable<string> IdTokenSigningEncValuesSupported { get; set; }
  public IEnumerable<string> IdTokenEncryptionAlgValuesSupported { get; set; }
  public IEnumerable<string> IdTokenEncryptionEncValuesSupported { get; set; }
  public IEnumerable<string> TokenEndpointAuthMethodsSupported { get; set; }
  public IEnumerable<string> TokenEndpointAuthSigningAlgValuesSupported { get; set; }
  public string PushedAuthenticationEndpoint { get; set; }
  public bool RequirePushedAuthenticationRequests { get; set; }
  public string BackChannelAuthenticationEndpoint { get; set; }
  public IEnumerable<string> BackChannelTokenDeliveryModesSupported { get; set; }
  public IEnumerable<string> BackChannelAuthenticationRequestSigningAlgValuesSupported { get; set; }
  public bool BackChannelUserCodeParameterSupported { get; set; }
  /// <summary>
  /// Lists the PKCE methods the provider accepts.
  /// </summary>
  public IEnumerable<string> CodeChallengeMethodsSupported { get; set; }
}
