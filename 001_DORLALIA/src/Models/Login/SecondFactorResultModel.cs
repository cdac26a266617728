/*
 * Maps the second-factor reply's SessionId and access_token keys; either may be null.
 */
using Newtonsoft.Json;

namespace DORLALIA.Models.Login;
public class SecondFactorResultModel
{
  [JsonProperty("SessionId")]
  public string? SessionID { get; set; }

  [JsonProperty("access_token")]
  public string? AccessToken { get; set; }

}
