/*
 * Maps one row of the fields table, holding a name, description and icon, to an object that
 * BaseRecord saves through the insertString and updateString fragments built here. Static helpers
 * fetch one row by id or list them all, and GetOptions reaches the field's rows in field_options.
 * The static Selected holds the field that other actions read, such as NewItem when it creates an
 * option.
 */
using SimpleSQL;
using System.Collections.Generic;

namespace ST.Database
{

    public class Field : BaseRecord
    {
        // Storage for the currently selected field
        public static Field Selected = null;

        // Set the correct table to avoid confusion
        protected override string tableName { get { return "fields"; } }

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

        // Specific id columns
        public string name { get; set; }
        public string description { get; set; }
        public string icon { get; set; }

        public override string insertString
        {
            get
            {
                // Values are inlined as quoted SQL literals after Escape doubles their quotes, so
                // it's becomes 'it''s'. A null becomes an empty string, so a field saved without a
                // description stores '' rather than NULL.
                return " (name,description,icon)"
                 + " VALUES ('" + Escape(name) + "', '" + Escape(description) + "', '" + Escape(icon) + "')";
            }
        }

        public override string updateString
        {
            get
            {
                return "name='" + Escape(name) + "', description='" + Escape(description) + "',icon = '" + Escape(icon) + "'";
            }
        }

        // Doubles single quotes so that a text value stays inside its SQL literal
        private static string Escape(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public static List<Field> FindAll(SimpleSQLManager database)
        {
            // Only rows with an id above 0 are listed, in ascending id order.
            return database.Query<Field>("SELECT * FROM fields WHERE id >0 " + " ORDER BY id ASC");
        }

        public static Field Find(SimpleSQLManager database, int objId)
        {
            List<Field> fields = database.Query<Field>("SELECT * FROM fields WHERE id = ? ORDER BY id ASC", objId);
            if(fields.Count>0)
                return fields[0];
            return null;
        }

        public List<FieldOption> GetOptions(SimpleSQLManager database)
        {
            return FieldOption.FindByField(database, id);
        }

        public string ToString()
        {
            return name + " (" + id + ")";
        }
    }
}
