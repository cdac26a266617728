/*
 * Edit kinds with explicit values 0 to 3, with None as the default.
 */
namespace DORLALIA.Helpers.Enums;

public enum EditAction
{
    None = 0,
    Add = 1,
    Modify = 2,
    Delete = 3
}
