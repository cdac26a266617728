using DORLALIA.DeviceDB.DBAdmin.Entities;
using DORLALIA.DeviceDB.DBTables;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Enums.DeviceDB;

namespace DORLALIA.DeviceDB.DBAdmin.Tables;

/// <summary>
/// Diagnostic log table, trimmed per level so each level keeps a bounded number of rows.
/// </summary>
public class LogEntryTable : BaseDBTable<LogEntry>
{
    /// <summary>
    /// Defaults the ordering to LogTimestamp.
    /// </summary>
    public override IEnumerable<LogEntry> GetList(string orderByClause = "LogTimestamp")
    {
        return base.GetList(orderByClause);
    }

    /// <summary>
    /// Trims every DBSysLogLevel value, Invalid included, keeping 50 rows of each. Errors are
    /// logged and swallowed.
    /// </summary>
    public void TruncateAll()
    {
        try
        {
            // Loop through Diagnostic=100, Information=200, Warning=300, Error=400, Failure(Exception)=500
            foreach (DBSysLogLevel level in Enum.GetValues(typeof(DBSysLogLevel)))
            {
                this.Truncate(level);
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }
    }

    /// <summary>
    /// Example: 80 Warning rows with rowsToKeep 50 removes 30 rows. The inner SELECT orders by time
    /// and ID, so the 30 oldest are removed.
    /// </summary>
    public void Truncate(DBSysLogLevel logLevel, long rowsToKeep = 50)
    {
        long rowCt = this.RowCount(logLevel);
        // Write out all but the most recent XX rows
        long rowsToRemove = (rowCt - rowsToKeep);
        // Zero or negative means the level is already within its limit, so nothing is deleted.
        if (rowsToRemove > 0)
        {
            try
            {
                object[] psArgs = [(int)logLevel, rowsToRemove];
                string sql = "DELETE FROM " + _tableName + " WHERE ID IN (SELECT ID FROM " + _tableName + " WHERE LogLevelID = ? ORDER BY LogDateTimeSeconds, ID LIMIT ?)";
                _db.Execute(sql, psArgs);
            }
            catch (Exception ex)
            {
                ErrLog.Log(ex);
            }
        }
    }

    /// <summary>
    /// Returns 0 both when the level has no rows and when the query fails.
    /// </summary>
    public long RowCount(DBSysLogLevel logLevel)
    {
        long result = 0;
        try
        {
            object[] psArgs = [(int)logLevel];
            string sql = "SELECT COUNT(*) FROM " + _tableName + " WHERE LogLevelID = ?";
            result = _db.ExecuteScalar<long>(sql, psArgs);
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }
        return result;
    }


}
