/*
 * Table access for LoginDomain rows that passes DomainName to the base GetList as the default
 * ordering clause.
 */
using DORLALIA.DeviceDB.DBAdmin.Entities;
using DORLALIA.DeviceDB.DBTables;

namespace DORLALIA.DeviceDB.DBAdmin.Tables;

public class LoginDomainTable : BaseDBTable<LoginDomain>
{
    public override IEnumerable<LoginDomain> GetList(string orderByClause = "DomainName")
    {
        return base.GetList(orderByClause);
    }

}
