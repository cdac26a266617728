/*
 * Maps one LogEntry table row. Time and level live in the stored columns LogDateTimeSeconds and
 * LogLevelID, and the [Ignore] properties convert them to DateTime and DBSysLogLevel, so only the
 * raw columns reach the database.
 */
using DORLALIA.DeviceDB.DBEntities;
using SQLite;
using DORLALIA.Helpers.Extensions;
using DORLALIA.Helpers.Enums.DeviceDB;

namespace DORLALIA.DeviceDB.DBAdmin.Entities;

[Table("LogEntry")]
public class LogEntry : BaseDBEntity
{
    [Ignore]
    public DateTime LogDateTime
    {
        get => LogDateTimeSeconds.ToDateTime();
        // Only whole seconds survive the round trip, because the column holds a count of seconds.
        set => LogDateTimeSeconds = value.ToUnixTimeSeconds();
    }

    public long LogDateTimeSeconds { get; set; }

    [Ignore]
    public DBSysLogLevel LogLevel
    {
        get => (DBSysLogLevel)LogLevelID;
        set => LogLevelID = (int)value;
    }

    public int LogLevelID { get; set; } = 0;

    public int Status { get; set; } = 0;

    public string MessageText { get; set; } = "";

    public string MemberName { get; set; } = "";

    public string SourceFilePath { get; set; } = "";

    public int SourceLineNumber { get; set; } = 0;

}
