/*
 * Log severities spaced by 100; LogEntry stores the number in LogLevelID.
 */
namespace DORLALIA.Helpers.Enums.DeviceDB;

public enum DBSysLogLevel
{
    Invalid = 0,
    Diagnostic = 100,
    Information = 200,
    Warning = 300,
    Error = 400,
    Failure = 500
}
