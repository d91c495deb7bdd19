/*
 * Adds reflection-based saving and deleting to record classes, treating the first property marked
 * PrimaryKey as the key and a key of zero as not yet stored. Save inserts when the key is zero,
 * then reads back the new id through LastInsert and writes it into the key; otherwise it runs an
 * update. Delete acts only on a nonzero key and resets it to zero once a row is removed.
 * Subclasses supply the table name and the SQL fragments.
 */
using System.Data;
using System.Reflection;
using UnityEngine;

namespace SimpleSQL
{
    public abstract class BaseRecord
    {
        protected abstract string tableName { get; }

        public abstract string insertString { get; }
        public abstract string updateString { get; }

        private static SimpleSQLManager _Database = null;
        /// <summary>
        /// Searches the scene for a SimpleSQLManager on first access and caches it; if none is
        /// found the field stays null and the search repeats on the next access.
        /// </summary>
        public static SimpleSQLManager Database
        {
            get
            {
                if (_Database == null)
                {
                    _Database = GameObject.FindObjectOfType(typeof(SimpleSQLManager)) as SimpleSQLManager;
                }
                return _Database;
            }
        }
        /// <summary>
        /// Returns the first property with a PrimaryKeyAttribute (inherited attributes included),
        /// or null when the class has none.
        /// </summary>
        public PropertyInfo FindKey()
        {
            foreach (PropertyInfo prop in this.GetType().GetProperties())
            {
                foreach (object attribute in prop.GetCustomAttributes(true))
                {
                    if (attribute is PrimaryKeyAttribute)
                    {
                        return prop;
                    }
                }
            }
            return null;
        }

        public virtual void SetKeyValue(int index)
        {
            PropertyInfo key = FindKey();
            if (key == null)
                return;

            key.SetValue(this, index, null);
        }

        public virtual int GetKeyValue()
        {
            PropertyInfo key = FindKey();
            if (key == null)
                return 0;

            // Unboxing to int throws if the key property is not an int.
            return (int)key.GetValue(this, null);
        }

        public int Save(SimpleSQLManager database)
        {
            return Save(database, tableName);
        }

        public int Save(SimpleSQLManager database, string tableName)
        {
            int result = 0;
            PropertyInfo key = FindKey();
            if (key == null)
                return result;

            //Check for zero
            if (GetKeyValue() == 0)
            {
                result = database.Execute(InsertSql(tableName));
                // Only an insert reporting exactly one affected row reads back the id, e.g. after
                // the insert, if the table's largest id is 7, the key becomes 7.
                if (result == 1)
                {
                    //Get the id
                    SetKeyValue(database.LastInsert(tableName));
                }
            }
            else
            {
                //Update
                result = database.Execute(UpdateSql(tableName));
            }
            return result;
        }

        public string InsertSql(string tableName)
        {
            return "INSERT INTO " + tableName + insertString;
        }
        
        public string UpdateSql(string tableName)
        {
            return "UPDATE " + tableName + " SET " + updateString + " WHERE id = " + GetKeyValue();
        }

        public int Delete(SimpleSQLManager database)
        {
            return Delete(database, tableName);
        }

        public int Delete(SimpleSQLManager database, string tableName)
        {
            PropertyInfo key = FindKey();
            if (key == null)
                return 0;

            //Make sure we are not deleteing zero
            if (GetKeyValue() == 0)
                return 0;

            int result = database.Execute("DELETE FROM " + tableName + " WHERE " + key.Name + " = " + GetKeyValue());
            //Since the object was deleted, the key is invalid, remove the reference to it
            if (result == 1)
            {
                SetKeyValue(0);
            }

            return result;
        }
    }
}
