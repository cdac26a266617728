/*
 * Holds one shared instance of each table wrapper, created on first use of the class, so all
 * callers work through the same objects.
 */
using DORLALIA.DeviceDB.DBAdmin.Tables;
using DORLALIA.DeviceDB.DBTables;

namespace DORLALIA.DeviceDB;

public static class LocalTables
{
    public static ReportInItemTable ReportInItems { get; } = new ReportInItemTable();

    public static LogEntryTable LogEntries { get; } = new LogEntryTable();
}
