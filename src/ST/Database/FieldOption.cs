using SimpleSQL;
using System.Collections.Generic;

namespace ST.Database
{
    /// <summary>
    /// 	Represents the field selected for a dynamic attribute
    /// </summary>
    public class FieldOption : BaseRecord
    {
        // Storage for the currently selected field option
        public static FieldOption Selected = null;

        // Set the correct table to avoid confusion
        protected override string tableName { get { return "field_options"; } }

        // Generic table columns, using primary key this time

        [PrimaryKey]
        public int id { get; set; }

        public override int GetKeyValue()
        {
            return id;
        }

        public override void SetKeyValue(int index)
        {
            id = index;
        }


        // Specific columns
        public string name { get; set; }

        /// <summary>
        /// Id of the Field this option belongs to.
        /// </summary>
        public int field { get; set; }
        /// <summary>
        /// Stored as an integer; Version001 writes 0 for every seeded option.
        /// </summary>
        public int custom { get; set; }

        public override string insertString
        {
            get
            {
                // Numbers go in unquoted; only the name is escaped.
                return " (name,field,custom)"
                 + " VALUES ('" + Escape(name) + "', " + @field + ", " + custom + ")";
            }
        }

        public override string updateString
        {
            get
            {
                return "name='" + Escape(name) + "', field=" + @field+",custom = " + custom + string.Empty;
            }
        }

        // Doubles single quotes so that a text value stays inside its SQL literal
        private static string Escape(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public static List<FieldOption> FindByField(SimpleSQLManager database, int objId)
        {
            // Options come back in id order, which is their insertion order.
            return database.Query<FieldOption>("SELECT * FROM field_options WHERE field = ? ORDER BY id ASC", objId);
        }

        public static FieldOption Find(SimpleSQLManager database, int objId)
        {
            // Returns null for an unknown id.
            List<FieldOption> options = database.Query<FieldOption>("SELECT * FROM field_options WHERE id = ? ORDER BY id ASC", objId);
            if (options.Count > 0)
                return options[0];
            return null;
        }

        public Field GetField(SimpleSQLManager database)
        {
            return Field.Find(database, field);
        }

        /// <summary>
        /// Hides object.ToString, as in Field.
        /// </summary>
        public string ToString()
        {
            return name + " ("+id+")";
        }
    }

}
