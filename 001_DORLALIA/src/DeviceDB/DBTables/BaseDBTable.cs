/*
 * Generic wrapper that gives each entity type its own table object, with every query and write
 * routed through the shared LocalDBBase.OnDeviceDB instance. The table name is read once, at
 * construction, from the entity's Table attribute, and GetList builds raw SQL from it. Error
 * handling differs by method: Delete, Find, GetList and RowCount log and return a fallback (false,
 * default, the empty list or 0). Save and GetItemList log and then throw a new Exception. GetByID
 * and ResetTable let exceptions pass straight through.
 */
using DORLALIA.DeviceDB.DBEntities;
using DORLALIA.DeviceDB.DBServices;
using DORLALIA.Helpers.ErrorLog;
using DORLALIA.Helpers.Extensions;
using DORLALIA.Models.DeviceDBStatus;
using SQLite;
using System.Text.RegularExpressions;

namespace DORLALIA.DeviceDB.DBTables;

public class BaseDBTable<TDBItem>
    where TDBItem : BaseDBEntity, new()
{
    #region Protected Properties

    protected string _tableName { get; set; }
    /// <summary>
    /// Re-reads the static OnDeviceDB on every access, so every table object uses whichever
    /// database instance is current at call time.
    /// </summary>
    protected LocalDBBase _db { get => LocalDBBase.OnDeviceDB; }

    #endregion

    #region Public Properties

    public string TableName { get => _tableName; }
    /// <summary>
    /// Each read refreshes the one cached status object with a fresh row count, so callers holding
    /// an earlier reference see their values change too.
    /// </summary>
    public DBTableStatusModel TableStatus
    {
        get
        {
            _tableStatus.TableName = TableName;
            _tableStatus.RowCount = RowCount();
            return _tableStatus;
        }
    }

    #endregion

    #region Protected Fields

    /// <summary>
    /// A throwaway instance whose only use here is to read the entity's Table attribute in the
    /// constructor.
    /// </summary>
    protected virtual TDBItem _dbItem { get; set; } = new TDBItem();
    /// <summary>
    /// Overwritten by GetItemList and GetList on each call, so it holds only the most recent
    /// result.
    /// </summary>
    protected virtual IEnumerable<TDBItem> _dbItemList { get; set; } = new List<TDBItem>();
    protected string _columnList { get; set; } = "*";

    #endregion

    #region Private Fields

    private DBTableStatusModel _tableStatus = new DBTableStatusModel();

    #endregion

    #region Constructors

    public BaseDBTable()
    {
        // GetList concatenates this name into its SELECT statements, so it must match the real
        // table name.
        _tableName = _dbItem.GetAttributeValue<string, TableAttribute>();
    }

    #endregion

    #region Public Methods

    public virtual bool Delete(TDBItem item)
    {
        var success = true;
        int numberOfRowsDeleted = 0;

        try
        {
            // Deletes by primary key; success is true only when at least one row was removed, so
            // an unknown ID returns false without logging.
            numberOfRowsDeleted = _db.Delete<TDBItem>(item.ID);
            success = (numberOfRowsDeleted > 0);
        }
        catch (Exception ex)
        {
            ErrLog.Log("BaseDBTable", "Delete", ex);
            success = false;
        }

        return success;
    }

    public virtual TDBItem Find(System.Linq.Expressions.Expression<Func<TDBItem, bool>> searchCondition)
    {
        TDBItem result = default(TDBItem);

        try
        {
            // With no database open, Find returns default (null) without touching the connection.
            if (_db is not null)
            {
                result = _db.Find<TDBItem>(searchCondition);
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }

        return result;
    }

    public virtual int Save(TDBItem item)
    {
        // The -1 is never returned: on failure the method throws, so callers only ever see the
        // count from SaveItem.
        var numberOfRowsUpdated = -1;

        try
        {
            numberOfRowsUpdated = _db.SaveItem<TDBItem>(item);
        }
        catch (Exception ex)
        {
            ErrLog.Log("BaseDBTable", "Save", ex);
            numberOfRowsUpdated = -1;

            string message = "BaseDBTable.Save: " + ex.Message;

            // Only the original exception's message is carried over into the new one; the full
            // exception is written to the log.
            throw new Exception(message);
        }

        return numberOfRowsUpdated;
    }

    public virtual TDBItem GetByID(int id)
    {
        // No try block, so a missing ID or a closed database raises its exception directly to the
        // caller.
        return _db.Get<TDBItem>(id);
    }

    public IEnumerable<TDBItem> GetItemList()
    {
        _dbItemList = new List<TDBItem>();
        try
        {
            _dbItemList = _db.GetItems<TDBItem>();
        }
        catch (Exception ex)
        {
            ErrLog.Log("BaseDBTable", "GetItemList", ex);
            _dbItemList = new List<TDBItem>();

            string message = "BaseDBTable.GetItemList: " + ex.Message;

            throw new Exception(message);
        }

        return _dbItemList;
    }

    public virtual IEnumerable<TDBItem> GetList(string orderByClause = "")
    {
        _dbItemList = new List<TDBItem>();

        try
        {
            // An empty clause selects all rows in storage order.
            if (orderByClause.Equals(""))
            {
                _dbItemList = _db.Query<TDBItem>("SELECT * FROM " + _tableName);
            }
            else if (Regex.IsMatch(orderByClause, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
            {
                // Reached only when the clause is a comma-separated list of column names, each
                // with an optional ASC or DESC. For example, "LName DESC, FName" matches, while
                // anything with quotes, semicolons or parentheses does not.
                _dbItemList = _db.Query<TDBItem>("SELECT * FROM " + _tableName + " ORDER BY " + orderByClause);
            }
            else
            {
                // A clause that fails the pattern is dropped without logging, and the rows come
                // back unsorted.
                _dbItemList = _db.Query<TDBItem>("SELECT * FROM " + _tableName);
            }

        }
        catch (Exception ex)
        {
            // On failure, the empty list set before the try block is returned.
            ErrLog.Log("BaseDBTable", "GetList", ex);
        }

        return _dbItemList;
    }

    public virtual int RowCount()
    {
        int result = 0;

        try
        {
            if (_db is not null)
            {
                // Returns 0 both when no database is open and when the count fails, so 0 alone
                // does not mean an empty table.
                result = _db.RowCount<TDBItem>();
            }
        }
        catch (Exception ex)
        {
            ErrLog.Log(ex);
        }

        return result;
    }

    public virtual void ResetTable()
    {
        // No catch: exceptions from the reset reach the caller.
        _db.ResetDBTable<TDBItem>();
    }

    #endregion
}
