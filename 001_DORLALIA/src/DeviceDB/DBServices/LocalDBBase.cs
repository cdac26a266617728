/*
 * Wraps one SQLite file behind synchronous helpers, and every helper that touches the connection,
 * except GetConnection, takes a static lock. The constructor records the file name, opens the
 * connections and starts InitDB. InitDB awaits the virtual CreateSystemTables and then
 * CreateDBTables, whose base versions return false after a one-second delay. Errors surface
 * through LastErrorMessage and ErrLog rather than to the caller. One instance can be published
 * through the static OnDeviceDB.
 */
using SQLite;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Constants;
using DORLALIA.DeviceDB.DBEntities;
using DORLALIA.Helpers.Extensions;
using System.Linq.Expressions;

namespace DORLALIA.DeviceDB.DBServices;

public class LocalDBBase
{
    #region Static Service

    /// <summary>
    /// Each constructor call sets this, so the most recently built instance decides which file
    /// GetSize measures.
    /// </summary>
    protected static string _dbname;
    /// <summary>
    /// Because the lock is static, locked calls from all instances run one at a time.
    /// </summary>
    protected static object _locker = new object();
    protected readonly SQLiteConnection _conn;
    protected readonly SQLiteAsyncConnection _aconn;

    public static LocalDBBase OnDeviceDB { get; set; }

    //call early in OnCreate/Init so that its all there when view appears
    public static void WireUpDatabase(LocalDBBase database) => OnDeviceDB = database;

    #endregion

    #region Constructors

    public string LastErrorMessage = "DBOK";

    public LocalDBBase(string databaseName)
    {
        this.LastErrorMessage = "DBOK";
        try
        {
            DeviceDBConstants.DeviceDBFilename = databaseName;

            _dbname = DeviceDBConstants.DatabasePath;
            if (this.LastErrorMessage == "DBOK")
            {
                // The Create flag makes the file if it is absent. The last argument is
                // sqlite-net's storeDateTimeAsTicks, although the entities here keep times as
                // Unix-second longs.
                _conn = new SQLiteConnection(DeviceDBConstants.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache, true);
                _aconn = new SQLiteAsyncConnection(DeviceDBConstants.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.SharedCache, true);

                // InitDB is async void; the system tables are made before its first await, so they
                // exist when the constructor returns. Any failure only shows up in LastErrorMessage.
                InitDB();
            }


        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            // Any connection that was not yet assigned stays null, and the prefix marks the
            // failure as coming from construction.
            this.LastErrorMessage = "LocalDBBase:" + ex.Message;
        }
    }
    #endregion


    #region  Table Initialization

    /// <summary>
    /// CreateDBTables starts only after CreateSystemTables completes, even if that returned false.
    /// A false from either, including the base versions, sets the tables message.
    /// </summary>
    public virtual async void InitDB()
    {
        try
        {
            bool systemTables = await CreateSystemTables();
            bool dbTables = await CreateDBTables();
            if (!systemTables || !dbTables)
                this.LastErrorMessage = "LocalDB: the tables could not be created";
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
            this.LastErrorMessage = "LocalDB:" + ex.Message;
        }
    }

    #endregion

    #region Standard Datbase Service Methods

    public SQLiteConnection GetConnection() => _conn;

    public void CreateDBTable<TDBItem>()
    {
        try
        {
            lock (_locker)
            {
                _conn.CreateTable<TDBItem>();
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log("LocalDB", "CreateDBTable", ex);
            // Rethrows as a plain Exception that carries only the message, so callers cannot catch
            // SQLite exception types here.
            throw new Exception("CreateDBTable: " + ex.Message);
        }
    }

    public void DropDBTable<TDBItem>()
    {
        lock (_locker)
        {
            _conn.DropTable<TDBItem>();
        }
    }

    /// <summary>
    /// Drop and create run under one lock, so no locked call sees the table missing between them;
    /// all rows are lost.
    /// </summary>
    public void ResetDBTable<TDBItem>()
    {
        lock (_locker)
        {
            _conn.DropTable<TDBItem>();
            _conn.CreateTable<TDBItem>();
        }
    }

    public long GetSize()
    {
        FileInfo info = new FileInfo(_dbname);
        return info?.Length ?? 0;
    }

    /// <summary>
    /// Upserts by primary key: it tries Update first and inserts when no row matched. For example,
    /// a new item with ID 0 updates 0 rows and is inserted; sqlite-net then writes the new ID, say
    /// 17, into the object, and 17 is returned. An existing row with ID 5 returns 5. It returns -1
    /// only when Insert adds nothing, and failures throw.
    /// </summary>
    public int SaveItem<TDBItem>(TDBItem item)
    {
        LastErrorMessage = "DBOK";

        lock (_locker)
        {
            // The cast runs outside the try, so an item not derived from BaseDBEntity throws
            // InvalidCastException without being logged.
            int rspid = ((BaseDBEntity)(object)item).ID;
            try
            {
                if (_conn.Update(item) == 0)
                {
                    rspid = -1;
                    if (_conn.Insert(item) != 0)
                        rspid = ((BaseDBEntity)(object)item).ID;
                }
            }
            catch (Exception ex)
            {
                rspid = -1;
                ErrLog.Log("LocalDB", "SaveItem", ex);
                string emsg = "LocalDB.SaveItem: " + ex.Message;
                LastErrorMessage = emsg;
                throw new Exception(emsg);
            }

            return rspid;
        }
    }

    public int RowCount<TDBItem>() where TDBItem : new()
    {
        int cnt = 0;
        lock (_locker)
        {
            cnt = _conn.Table<TDBItem>().Count();
        }
        return cnt;
    }

    public int Delete<TDBItem>(int id)
    {
        lock (_locker)
        {
            return _conn.Delete<TDBItem>(id);
        }
    }

    public int DeleteAll<TDBItem>()
    {
        lock (_locker)
        {
            return _conn.DeleteAll<TDBItem>();
        }
    }

    public int Execute(string query, object[] args)
    {
        lock (_locker)
        {
            return _conn.Execute(query, args);
        }
    }

    public TDBItem ExecuteScalar<TDBItem>(string query, object[] args)
    {
        lock (_locker)
        {
            return _conn.ExecuteScalar<TDBItem>(query, args);
        }
    }

    public TDBItem Find<TDBItem>(Expression<Func<TDBItem, bool>> predicate) where TDBItem : new()
    {
        TDBItem res;
        lock (_locker)
        {
            res = _conn.Find<TDBItem>(predicate);
        }

        return res;
    }

    /// <summary>
    /// Throws when no row has that key, unlike Find, which returns null.
    /// </summary>
    public TDBItem Get<TDBItem>(int id) where TDBItem : new()
    {
        lock (_locker)
        {
            return _conn.Get<TDBItem>(id);
        }
    }

    public IEnumerable<TDBItem> GetItems<TDBItem>() where TDBItem : new()
    {
        lock (_locker)
        {
            // ToList runs the query while the lock is held; a deferred query would read only after
            // the lock is released.
            return (from i in _conn.Table<TDBItem>() select i).ToList();
        }

    }

    /// <summary>
    /// With runInTransaction the whole batch commits or rolls back together; the result is the
    /// number of rows inserted.
    /// </summary>
    public int InsertAll(System.Collections.IEnumerable items, bool runInTransaction = true)
    {
        lock (_locker)
        {
            return _conn.InsertAll(items, runInTransaction);
        }
    }

    public IEnumerable<TDBItem> Query<TDBItem>(string query, params object[] args) where TDBItem : new()
    {
        lock (_locker)
        {
            return _conn.Query<TDBItem>(query, args);
        }
    }

    #endregion


    public virtual async Task<bool> CreateSystemTables()
    {
        await Task.Delay(1000);
        return false;
    }

    public virtual async Task<bool> DropSystemTables()
    {
        await Task.Delay(1000);
        return false;
    }

    public virtual async Task<bool> CreateDBTables()
    {
        await Task.Delay(1000);
        return false;
    }

    public virtual async Task<bool> DropDBTables()
    {
        await Task.Delay(1000);
        return false;
    }


}
