/*
 * Implements the table setup and teardown hooks of LocalDBBase for one on-device SQLite database,
 * which is opened by name through the base constructor. Each hook wraps its work in a try block,
 * logs any exception through ErrLog and returns false instead of throwing, so callers check the
 * bool result.
 */
using DORLALIA.DeviceDB.DBAdmin.Entities;
using DORLALIA.DeviceSQL.Entities;
using DORLALIA.Helpers.ErrorLog;
using SQLite;

namespace DORLALIA.DeviceDB.DBServices;

public class LocalDB : LocalDBBase
{
    #region Constructors

    public LocalDB(string databaseName)
        : base(databaseName) { }

    #endregion

    #region Create/Drop Methods

    /// <summary>
    /// Creates the ReportInItem and LogEntry tables in one call. CreateFlags.None means keys and
    /// indexes come only from the entity attributes.
    /// </summary>
    public override async Task<bool> CreateSystemTables()
    {
        var success = true;

        try
        {
            var tableTypes = new Type[]
            {
                typeof(ReportInItem),
                typeof(LogEntry),
            };

            // Created on the synchronous connection, so the log table exists before anything logs.
            _conn.CreateTables(CreateFlags.None, tableTypes);
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            success = false;
        }

        return success;
    }

    public override async Task<bool> DropSystemTables()
    {
        var success = true;

        try
        {
            // Only the ReportInItem table is dropped here, on the async connection; the LogEntry
            // table created alongside it stays in place.
            await _aconn.DropTableAsync<ReportInItem>();
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            success = false;
        }

        return success;
    }

    public override async Task<bool> CreateDBTables()
    {
        var success = true;

        try
        {
            // The type list is empty, so this call creates no tables; entity types added to it are
            // created with the same flags.
            var tableTypes = new Type[]
            {
            };

            await _aconn.CreateTablesAsync(CreateFlags.None, tableTypes);
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            success = false;
        }

        return success;
    }

    public override async Task<bool> DropDBTables()
    {
        var success = true;

        try
        {
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            success = false;
        }

        return success;
    }

    #endregion
}
