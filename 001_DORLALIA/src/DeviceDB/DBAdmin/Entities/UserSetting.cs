/*
 * Maps a UserSetting row, storing the user ID as text and AutoSave as an int, with [Ignore]
 * wrappers converting both.
 */
using DORLALIA.DeviceDB.DBEntities;
using SQLite;

namespace DORLALIA.DeviceDB.DBAdmin.Entities;

[Table("UserSetting")]
public class UserSetting : BaseDBEntity
{
    [Ignore]
    public int UserID
    {
        get => int.Parse(this.UserIDString);
        set => this.UserIDString = value.ToString();
    }

    [Ignore]
    public bool AutoSave
    {
        // Any stored value other than 1 reads as false.
        get => this.AutoSaveInt == 1;
        set => this.AutoSaveInt = value ? 1 : 0;
    }

    public string UserIDString { get; set; } = Guid.Empty.ToString();

    public int AutoSaveInt { get; set; } = 0;
}
