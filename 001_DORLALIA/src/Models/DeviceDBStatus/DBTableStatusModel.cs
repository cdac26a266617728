/*
 * Pairs a table name with a row count, defaulting to empty and zero; the server id and selection
 * state come from BaseModel.
 */
using DORLALIA.Models.Base;

namespace DORLALIA.Models.DeviceDBStatus;

public class DBTableStatusModel : BaseModel
{
  public string TableName { get; set; } = "";
  public int RowCount { get; set; } = 0;

  public DBTableStatusModel() { }

  public DBTableStatusModel(string tableName, int rowCount = 0)
  {
    TableName = tableName;
    RowCount = rowCount;
  }
}
