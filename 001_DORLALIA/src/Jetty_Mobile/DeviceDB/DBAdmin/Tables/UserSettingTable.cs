/*
 * Keeps a per-user AutoSave flag in the device database. Get finds the row by user ID and creates
 * one with AutoSave false on first use. The other methods build on Get and log exceptions instead
 * of throwing.
 */
using DORLALIA.DeviceDB.DBAdmin.Entities;
using DORLALIA.DeviceDB.DBTables;
using DORLALIA.Helpers.ErrorLog;

namespace Jetty_Mobile.DeviceDB.DBAdmin.Tables;

public class UserSettingTable : BaseDBTable<UserSetting>
{
    public bool GetAutoSave(int userID)
    {
        bool result = false;
        try
        {
            // If Get failed and returned null, reading AutoSave throws and is caught, so the
            // result is false.
            var setting = Get(userID);
            result = setting.AutoSave;
        }
        catch (Exception ex)
        {
            result = false;
            ex.Log();
        }

        return result;
    }

    public void SetAutoSave(int userID, bool value)
    {
        try
        {
            var setting = Get(userID);
            setting.AutoSave = value;

            Save(setting);
        }
        catch (Exception ex)
        {
            ex.Log();
        }
    }

    public UserSetting Get(int userID)
    {
        try
        {
            // Matches on the string form of the ID and stores the row in the inherited _dbItem
            // field.
            _dbItem = _db.GetItems<UserSetting>().Where(x => x.UserIDString == userID.ToString()).FirstOrDefault();
            if (_dbItem == null)
            {
                _dbItem = new UserSetting
                {
                    UserID = userID,
                    AutoSave = false
                };

                Save(_dbItem); //set first-time value
            }

        }
        catch (Exception ex)
        {
            _dbItem = null;
            ex.Log();
        }

        return _dbItem;
    }
}
