using DORLALIA.Helpers.Enums.DeviceDB;
using SQLite;
using DORLALIA.Helpers.Extensions;


namespace DORLALIA.DeviceDB.DBEntities;

/// <summary>
/// Defines the <see cref="BaseDBEntity" />
/// </summary>
public class BaseDBEntity
{
    /// <summary>
    /// A value of 0 marks an unsaved row, which SaveItem relies on to fall through to insert.
    /// </summary>
    [AutoIncrement, PrimaryKey]
    public virtual int ID { get; set; } = 0;

    /// <summary>
    /// Gets or sets the EditStatus
    /// </summary>
    [Ignore]
    public DBEditStatus EditStatus
    {
        get => (DBEditStatus)EditStatusID;
        // Setting the status also stamps EditStatusDate with the local time of the change.
        set
        {
            EditStatusID = (int)value;
            EditStatusDate = DateTime.Now;
        }
    }
    /// <summary>
    /// Gets or sets the EditStatusID
    /// </summary>
    public int EditStatusID { get; set; } = (int)DBEditStatus.Synced;

    [Ignore]
    public DateTime EditStatusDate
    {
        get => EditStatusDateSeconds.ToDateTime();
        set => EditStatusDateSeconds = value.ToUnixTimeSeconds();
    }
    /// <summary>
    /// The date is persisted as Unix seconds, so sub-second precision is lost.
    /// </summary>
    public long EditStatusDateSeconds { get; set; } = DateTime.Now.ToUnixTimeSeconds();


}
