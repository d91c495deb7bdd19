// Stand-in for the SimpleSQL plug-in's connection: one open SQLite file, handed on to
// Mono.Data.Sqlite. Query<T> maps each row onto a new T by column name; Execute returns the rows
// changed; each `?` in the SQL takes the next argument as a bound parameter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace SimpleSQL
{
	public class SQLiteConnection : IDisposable
	{
		protected readonly SqliteConnection connection;

		public SQLiteConnection(string databasePath)
		{
			connection = new SqliteConnection("Data Source=" + databasePath + ";Version=3");
			connection.Open();
		}

		protected SqliteCommand CreateCommand(string sql, object[] args)
		{
			SqliteCommand command = connection.CreateCommand();
			command.CommandText = sql;
			if (args != null)
			{
				foreach (object arg in args)
				{
					SqliteParameter parameter = command.CreateParameter();
					parameter.Value = arg;
					command.Parameters.Add(parameter);
				}
			}
			return command;
		}

		public int Execute(string sql, params object[] args)
		{
			using (SqliteCommand command = CreateCommand(sql, args))
			{
				return command.ExecuteNonQuery();
			}
		}

		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			List<T> rows = new List<T>();
			using (SqliteCommand command = CreateCommand(sql, args))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				// The writable property of each column's name, or null where T has none.
				PropertyInfo[] properties = new PropertyInfo[reader.FieldCount];
				for (int i = 0; i < reader.FieldCount; i++)
				{
					PropertyInfo property = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (property != null && property.CanWrite)
						properties[i] = property;
				}
				while (reader.Read())
				{
					T row = new T();
					for (int i = 0; i < properties.Length; i++)
					{
						if (properties[i] == null || reader.IsDBNull(i))
							continue;
						// GetValue converts by the declared column type, which cuts text such as '1,5' in a
						// REAL column (marks.x, written by float.ToString in the current culture) down to 1;
						// GetString succeeds only for values stored as text.
						object value;
						try
						{
							value = reader.GetString(i);
						}
						catch (InvalidCastException)
						{
							value = reader.GetValue(i);
						}
						Type type = Nullable.GetUnderlyingType(properties[i].PropertyType) ?? properties[i].PropertyType;
						properties[i].SetValue(row, Convert.ChangeType(value, type, CultureInfo.CurrentCulture), null);
					}
					rows.Add(row);
				}
			}
			return rows;
		}

		public void Dispose()
		{
			connection.Dispose();
		}
	}
}
