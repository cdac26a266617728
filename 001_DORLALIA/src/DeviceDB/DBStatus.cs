/*
 * Reports a database operation's outcome: a success flag and message, plus a new ID and an
 * affected count, both zero unless set.
 */
namespace DORLALIA.DeviceDB
{
    public class DBStatus
    {
        public DBStatus(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }

        public string Message { get; set; }

        public int NewID { get; set; } = 0;

        public int ItemsAffected { get; set; } = 0;
    }
}
