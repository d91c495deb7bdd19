using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using SimpleSQL;

namespace ST.Database
{
	/// <summary>
	/// Represents a marked position on the target for a particular stage
	/// </summary>
	public class Mark : BaseRecord
	{
        public Mark()
        {
            // The default constrcutor is not very useful, we normally want a position also
        }

        // Allow us to create a new record without the need to constantly fetch the stage forst.
        public static void Create(UnityEngine.Vector2 position)
        {
            // Needs BaseRecord.Database set; GetDefault may create and save a stage and session
            // first.
            Mark m = new Mark();
            m.x = position.x;
            m.y = position.y;
            m.stage = Stage.GetDefault().id;
            // Each call inserts a new row, so marking the same position twice stores two marks.
            m.Save(BaseRecord.Database);
        }

        // Establishes the table that we are using
        protected override string tableName { get { return "marks"; } }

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

        // Stores the stage the mark belongs to
        public int stage { get; set; }

        // Stores the x coordinate
        public float x { get; set; }

        // Stores the y coordinate 
        public float y { get; set; }

        // Used by the save process
        public override string insertString
        {
            get
            {
                // x and y are written with the invariant culture's decimal point whatever the
                // device's culture.
                return " (stage,x,y)"
                 + " VALUES (" + stage + ", '" + x.ToString(CultureInfo.InvariantCulture) + "', '" + y.ToString(CultureInfo.InvariantCulture) + "')";
            }
        }

        // Used by the save process
        public override string updateString
        {
            get
            {
                return "stage=" + stage + ", x='" + x.ToString(CultureInfo.InvariantCulture) + "',y = '" + y.ToString(CultureInfo.InvariantCulture) + "'";
            }
        }

        // Returns all marks of a given stage
        public static List<Mark> FindByStage(SimpleSQLManager database, int stageId)
        {
            // Marks are returned in the order they were saved.
            return database.Query<Mark>("SELECT * FROM marks WHERE stage = ? ORDER BY id ASC", stageId);
        }

        // Get the stage that owns this object using the stage property
        public Stage GetStage(SimpleSQLManager database)
        {
            return Stage.Find(database, stage);
        }
    }

}
