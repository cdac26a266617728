/*
 * Maps a token-style JSON response onto properties through Newtonsoft JsonProperty names. The
 * System.Text.Json import adds no attributes here, so these names apply only when Newtonsoft reads
 * the text.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace DORLALIA.Models.Login;

public class LoginResultModel
{
  [JsonProperty("access_token")]
  public string AccessToken { get; set; }

  [JsonProperty("refresh_token")]
  public string RefreshToken { get; set; }

  /// <summary>
  /// Holds the raw number from expires_in, separate from the .issued and .expires timestamps below.
  /// </summary>
  [JsonProperty("expires_in")]
  public long Expires { get; set; }

  [JsonProperty("error")]
  public string Error { get; set; }

  [JsonProperty("error_description")]
  public string ErrorDescription { get; set; }

  [JsonProperty("userName")]
  public string Username { get; set; }

  [JsonProperty("shared")]
  public bool Shared { get; set; }

  [JsonProperty(PropertyName = ".issued")]
  public DateTime IssuedLogin { get; set; }

  [JsonProperty(PropertyName = ".expires")]
  public DateTime ExpiresLogin { get; set; }

  [JsonProperty(PropertyName = "sessionId")]
  public string SessionID { get; set; }

  /// <summary>
  /// A response without personId leaves Guid.Empty.
  /// </summary>
  [JsonProperty(PropertyName = "personId")]
  public Guid PersonID { get; set; }

  [JsonProperty(PropertyName = "hasTwoFactorAuth")]
  public bool HasTwoFactorAuth { get; set; }

  [JsonProperty(PropertyName = "mustChangePassword")]
  public bool MustChangePassword { get; set; }
}
