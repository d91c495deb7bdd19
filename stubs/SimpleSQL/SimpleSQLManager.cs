// Stand-in for the SimpleSQL plug-in's manager: the scene component that owns the database file
// under Application.persistentDataPath, made from the schema text asset when absent, and opened on
// first use.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SimpleSQL
{
	public class SimpleSQLManager : MonoBehaviour
	{
		/// <summary>SQL run once to make the database file when it does not exist.</summary>
		public TextAsset schema;

		/// <summary>Name of the database file under Application.persistentDataPath.</summary>
		public string databaseFile = "ST.sqlite";

		protected SQLiteConnection _db;

		public void Initialize(bool forceReinitialize)
		{
			if (_db != null && !forceReinitialize)
				return;
			Close();

			Directory.CreateDirectory(Application.persistentDataPath);
			string path = Path.Combine(Application.persistentDataPath, databaseFile);
			bool absent = !File.Exists(path);
			CreateConnection(path);
			if (absent && schema != null)
				_db.Execute(schema.text);
		}

		protected virtual void CreateConnection(string documentsPath)
		{
			_db = new SQLiteConnection(documentsPath);
		}

		public List<T> Query<T>(string sql, params object[] args) where T : new()
		{
			Initialize(false);
			return _db.Query<T>(sql, args);
		}

		public int Execute(string sql, params object[] args)
		{
			Initialize(false);
			return _db.Execute(sql, args);
		}

		private void Close()
		{
			if (_db == null)
				return;
			_db.Dispose();
			_db = null;
		}

		protected void OnDestroy()
		{
			Close();
		}
	}
}
