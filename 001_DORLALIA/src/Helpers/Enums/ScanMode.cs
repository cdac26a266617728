/*
 * Scan modes: Invalid = 0, then Location and Person.
 */
namespace DORLALIA.Helpers.Enums;

public enum ScanMode
{
    Invalid,
    Location,
    Person
}
