/*
 * Swaps in a connection whose Query returns a DataTable; Query calls Initialize(false) first so
 * that _db exists before it is cast.
 */
using System.Data;
using SimpleSQL;
using UnityEngine;

public class SimpleSQLManager_WithSystemData : SimpleSQLManager {

  public SimpleSQLManager_WithSystemData() : base() { }

  protected override void CreateConnection(string documentsPath) {
    _db = new SQLiteConnection_WithSystemData(documentsPath);
  }

  // Grab a new query method
  public DataTable Query (string query, params object[] args) {
    Initialize(false);
    return ((SQLiteConnection_WithSystemData)_db).Query(query, args);
  }

}
