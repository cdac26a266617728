namespace DORLALIA.Helpers.Enums;

/// <summary>
/// Same names and values as DORLALIA.Helpers.Enums.DeviceDB.DBEditStatus in a different namespace.
/// Casting between the two relies on the values staying equal.
/// </summary>
public enum DBEditStatus
{
    Invalid = 0,
    Synced = 1,
    New = 2,
    Edit = 3,
    Delete = 4
}
