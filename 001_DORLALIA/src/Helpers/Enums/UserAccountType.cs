/*
 * Account kinds where Full = 0 is the default and Invalid comes last at 2.
 */
namespace DORLALIA.Helpers.Enums;

public enum UserAccountType
{
	Full,
	Free,
	Invalid
}
