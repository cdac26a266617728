/*
 * Defines one ReportInItem row of the on-device SQLite table; every public property except
 * ScanTime becomes a column.
 */
using DORLALIA.DeviceDB.DBEntities;
using DORLALIA.Helpers.Extensions;
using SQLite;

namespace DORLALIA.DeviceSQL.Entities;

[Table("ReportInItem")]
public class ReportInItem : BaseDBEntity
{
    public string ClientCode { get; set; }
    public Guid PersonID { get; set; }

    /// <summary>
    /// SQLite skips ScanTime; it converts through the project's extension methods to and from
    /// ScanTimeSeconds, the Int64 column that is actually stored.
    /// </summary>
    [Ignore]
    public DateTime ScanTime
    {
        get => ScanTimeSeconds.ToDateTime();
        set => ScanTimeSeconds = value.ToUnixTimeSeconds();
    }
    public Int64 ScanTimeSeconds { get; set; }
    public string BadgeID { get; set; }
    public Guid LocationID { get; set; }
    public string Location { get; set; }
    public bool IsIn { get; set; }

    public string FName { get; set; }
    public string LName { get; set; }
    public string Organization { get; set; }
    public string MobilePhone { get; set; }
    public string Supervisor { get; set; }
    public string Email { get; set; }

    public ReportInItem() { }
}
