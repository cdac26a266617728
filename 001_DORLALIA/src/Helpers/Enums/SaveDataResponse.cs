/*
 * Save responses: Invalid = 0, then Yes, No and Cancel.
 */
namespace DORLALIA.Helpers.Enums;

public enum SaveDataResponse
{
    Invalid,
    Yes,
    No,
    Cancel
}
