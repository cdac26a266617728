namespace DORLALIA.Helpers.Enums.DeviceDB;

/// <summary>
/// Defines the enum <see cref="DBEditStatus" />
/// </summary>
public enum DBEditStatus
{
    /// <summary>
    /// Defines the DB edit status invalid data, post data to the device instead
    /// </summary>
    Invalid = 0,

    /// <summary>
    /// Defines the DB edit status up to date with no editing pending
    /// </summary>
    Synced = 1,

    /// <summary>
    /// Defines the DB edit status added to the device
    /// </summary>
    New = 2,

    /// <summary>
    /// Defines the DB edit status edited on the device
    /// </summary>
    Edit = 3,

    /// <summary>
    /// Defines the DB edit status deleted from the device
    /// </summary>
    Delete = 4
}
