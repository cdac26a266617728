/*
 * Values 1, 2, 4 and 5, identical to AuthProviderType; the default 0 has no name.
 */
namespace DORLALIA.Helpers.Enums;

public enum LoginProviderType
{
	Adfs = 1,
	Okta = 2,
	AzureAd = 4,
    OpenID = 5
}
