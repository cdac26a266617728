using System.Text.Json.Serialization;
using DORLALIA.Models.Base;

namespace DORLALIA.Models.Person;

public class PersonSearchModel : BaseModel
{
    public Guid PersonID { get; set; }
    public string FullName { get; set; }

    ///<summary>
    ///This property is used to display the first  name used to search.
    ///</summary>
    [JsonIgnore]
    public string FirstName
    {
        get
        {
            // FullName is read as "Last, First", so "Lee, Ann" gives "Ann". Without two non-empty
            // parts the result is empty, and a null FullName throws.
            var nameSplit = FullName.Split(',', StringSplitOptions.RemoveEmptyEntries);
            return nameSplit switch
            {
                { Length: < 2 } => string.Empty,
                _ => nameSplit[1].Trim()
            };
        }
    }
    ///<summary>
    ///This property is used to display the last  name used to search.
    ///</summary>
    [JsonIgnore]
    public string LastName
    {
        get
        {
            // Same split as FirstName, taking the part before the comma. For example, "Lee, Ann"
            // gives "Lee".
            var nameSplit = FullName.Split(',', StringSplitOptions.RemoveEmptyEntries);
            return nameSplit switch
            {
                { Length: < 2 } => string.Empty,
                _ => nameSplit[0].Trim()
            };
        }
    }
    public string SecurityID { get; set; }
    public string Thumbnail { get; set; }
}
