/*
 * Maps a row of profile_data, which ties a profile to one chosen option of one field by storing
 * the three ids. BaseRecord saves it through the insertString and updateString fragments, and each
 * static query selects rows by a single column. The static Selected is the record that NewItem
 * fills and SaveItem writes, and SaveItem updates an existing row for the same profile and field
 * instead of inserting a new one.
 */
using SimpleSQL;
using System.Collections.Generic;

namespace ST.Database
{

    public class ProfileData : BaseRecord
    {
        // Storage for the currently selected profile data
        public static ProfileData Selected = null;


        // Set the correct table to avoid confusion
        protected override string tableName { get { return "profile_data"; } }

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
        public int field { get; set; }

        public int option { get; set; }

        public int profile { get; set; }

        public override string insertString
        {
            get
            {
                // All three columns are integers, so they are inlined unquoted with no escaping;
                // for example, field 2, option 7 and profile 1 give " (field,option,profile)
                // VALUES (2, 7, 1)".
                return " (field,option,profile)"
                 + " VALUES (" + @field + ", " + option + ", " + profile + ")";
            }
        }

        public override string updateString
        {
            get
            {
                return "field=" + @field + ", option="+option+",profile = " + profile + string.Empty;
            }
        }

        public static List<ProfileData> FindByField(SimpleSQLManager database, int objId)
        {
            return database.Query<ProfileData>("SELECT * FROM profile_data WHERE field = ? ORDER BY id ASC", objId);
        }

        public static List<ProfileData> FindByOption(SimpleSQLManager database, int objId)
        {
            return database.Query<ProfileData>("SELECT * FROM profile_data WHERE option = ? ORDER BY id ASC", objId);
        }

        /// <summary>
        /// SaveItem uses this list to check whether a profile already has a row for a field.
        /// </summary>
        public static List<ProfileData> FindByProfile(SimpleSQLManager database, int objId)
        {
            return database.Query<ProfileData>("SELECT * FROM profile_data WHERE profile = ? ORDER BY id ASC", objId);
        }

        public static ProfileData Find(SimpleSQLManager database, int objId)
        {
            // Returns the first row with that id, or null if there is none.
            List<ProfileData> data = database.Query<ProfileData>("SELECT * FROM profile_data WHERE id = ? ORDER BY id ASC", objId);
            if(data.Count>0)
                return data[0];
            return null;
        }

        public Field GetField(SimpleSQLManager database)
        {
            return Field.Find(database, this.field);
        }

        public FieldOption GetOption(SimpleSQLManager database)
        {
            return FieldOption.Find(database, this.option);
        }

        public Profile GetProfile(SimpleSQLManager database)
        {
            return Profile.Find(database, this.profile);
        }
    }
}
