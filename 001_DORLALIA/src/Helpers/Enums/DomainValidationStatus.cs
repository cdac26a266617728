/*
 * Domain check results with explicit values 0 to 5; Undefined = 0 is the default.
 */
namespace DORLALIA.Helpers.Enums;

public enum DomainValidationStatus
{
    Undefined = 0,
    Valid = 1,
    Invalid = 2,
    NotJetty = 3,
    Duplicate = 4,
    SystemError = 5
}
