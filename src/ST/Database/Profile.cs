using SimpleSQL;
using System.Collections.Generic;

namespace ST.Database
{

    /// <summary>
    /// 	This simple class represents a Profile Object, which is a simple
    ///     Object required to support the SimpleSQL ORM
    /// </summary>
    public class Profile : BaseRecord
    {

        public static Profile Selected = null;

        // Gets the currently selected profile of the default if not yet selected
        public static Profile GetDefault()
        {
            if (Selected != null)
                return Selected;

            List<Profile> profiles = FindAll(BaseRecord.Database);
            if (profiles.Count > 0)
            {
                Selected = profiles[0];
                return Selected;
            }

            Profile p = new Profile();
            p.name = "Default";
            p.Save(BaseRecord.Database);

            Selected =  p;
            return Selected;
        }

        // Set the correct table to avoid confusion
        protected override string tableName { get { return "profiles"; } }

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

        public override string insertString
        {
            get
            {
                return " (name)"
                 + " VALUES ('" + Escape(name) + "')";
            }
        }

        public override string updateString
        {
            get
            {
                return "name='" + Escape(name) + "'";
            }
        }

        // Doubles single quotes so that a text value stays inside its SQL literal
        private static string Escape(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        public static List<Profile> FindAll(SimpleSQLManager database)
        {
            // Ids of 0 or below are left out, matching Field and Session.
            return database.Query<Profile>("SELECT * FROM profiles WHERE id >0" + " ORDER BY id ASC");
        }

        public static Profile Find(SimpleSQLManager database, int objId)
        {
            List<Profile> profiles = database.Query<Profile>("SELECT * FROM profiles WHERE id = ? ORDER BY id ASC", objId);
            if (profiles.Count > 0)
                return profiles[0];
            return null;
        }

        /// <summary>
        /// Same result as GetDefault's lookup but never selects or creates anything; null on an
        /// empty table.
        /// </summary>
        public static Profile FindFirst(SimpleSQLManager database)
        {
            List<Profile> profiles = FindAll(database);
            if(profiles.Count>0)
                return profiles[0];
            return null;
        }

        public static void DeleteAll(SimpleSQLManager database, string tableName)
        {
            // The table name is put into the SQL as given and every row is removed; it is not
            // limited to profiles.
            database.Execute("DELETE FROM " + tableName);
        }

        public List<ProfileData> GetData(SimpleSQLManager database)
        {
            return ProfileData.FindByProfile(database, this.id);
        }
    }

}
