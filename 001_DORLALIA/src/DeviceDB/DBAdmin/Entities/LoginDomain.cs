/*
 * Maps a LoginDomain table row that holds one domain name; the constructors set the name alone or
 * together with an explicit ID.
 */
using DORLALIA.DeviceDB.DBEntities;
using SQLite;

namespace DORLALIA.DeviceDB.DBAdmin.Entities;

[Table("LoginDomain")]
public class LoginDomain : BaseDBEntity
{
    public LoginDomain() { }

    public LoginDomain(string domainName)
    {
        this.DomainName = domainName;
    }

    public LoginDomain(int id, string domainName)
    {
        this.ID = id;
        this.DomainName = domainName;
    }

    public string DomainName { get; set; } = string.Empty;

}
