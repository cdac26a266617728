/*
 * Binds the generic table wrapper to ReportInItem, so its name and columns come from that entity.
 */
using DORLALIA.DeviceSQL.Entities;

namespace DORLALIA.DeviceDB.DBTables;

public class ReportInItemTable : BaseDBTable<ReportInItem>
{
    public ReportInItemTable() : base()
    { }
}
