// Stand-in for the SimpleSQL plug-in's System.Data connection: Query gives the rows as a DataTable.
using System.Data;
using Mono.Data.Sqlite;

namespace SimpleSQL
{
	public class SQLiteConnection_WithSystemData : SQLiteConnection
	{
		public SQLiteConnection_WithSystemData(string databasePath) : base(databasePath)
		{
		}

		public DataTable Query(string sql, params object[] args)
		{
			DataTable table = new DataTable();
			using (SqliteCommand command = CreateCommand(sql, args))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				table.Load(reader);
			}
			return table;
		}
	}
}
