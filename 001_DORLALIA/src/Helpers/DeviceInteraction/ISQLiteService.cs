/*
 * Exposes a SQLite connection and the database size; LocalDBBase has members with the same
 * signatures.
 */
using SQLite;

namespace DORLALIA.Helpers.DeviceInteraction;

public interface ISQLiteService
{
    SQLiteConnection GetConnection();
    long GetSize();
}
