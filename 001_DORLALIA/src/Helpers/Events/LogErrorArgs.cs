/*
 * Carries one log entry to OnLogError handlers. The exception constructor fills Error and leaves
 * Message empty, and the message constructor does the reverse, so either constructor sets only one
 * of the two. LogDateTime takes the local clock at construction, and LogLevel defaults to Error.
 */
using DORLALIA.Helpers.Enums.DeviceDB;

namespace DORLALIA.Helpers.Events
{
    public class LogErrorArgs
    {
        public DateTime LogDateTime { get; set; } = DateTime.Now;
        public DBSysLogLevel LogLevel { get; set; } = DBSysLogLevel.Error;
        public string File { get; set; } = "";
        public string Method { get; set; } = "";
        public string Message { get; set; } = "";
        public Exception Error { get; set; } = null;
        public LogErrorArgs()
        {
        }
        public LogErrorArgs(string file, string method, Exception error, DBSysLogLevel logLevel = DBSysLogLevel.Error)
        {
            File = file;
            Method = method;
            Error = error;
            LogLevel = logLevel;
        }
        public LogErrorArgs(string file, string method, string message, DBSysLogLevel logLevel = DBSysLogLevel.Error)
        {
            File = file;
            Method = method;
            Message = message;
            LogLevel = logLevel;
        }
    }
}
