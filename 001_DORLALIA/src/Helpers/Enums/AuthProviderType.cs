/*
 * Provider kinds with explicit values 1, 2, 4 and 5; 3 has no name.
 */
namespace DORLALIA.Helpers.Enums;

public enum AuthProviderType
{
    Adfs = 1,
    Okta = 2,
    AzureAd = 4,
    OpenID = 5
}
