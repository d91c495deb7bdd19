/*
 * Maps a row of the stages table, which belongs to one session and owns a list of marks.
 * GetDefault returns Selected or creates a new stage. On first use, the chain Stage.GetDefault,
 * Session.GetDefault, Profile.GetDefault can create and save a default profile, session and stage,
 * in that order. Mark.Create calls GetDefault, so new marks go to the current stage.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

namespace ST.Database
{
	/// <summary>
	/// 	This represents a Stage and connects it to the session
	/// </summary>
	public class Stage : BaseRecord
	{

        public static Stage Selected = null;

        public static Stage GetDefault()
        {
            if (Selected != null)
                return Selected;

            // The new stage is saved before it becomes Selected, with its session column taken
            // from the current session.
            Stage s = new Stage();
            s.session = Session.GetDefault().id;
            s.Save(BaseRecord.Database);
            Selected = s;
            return Selected;
        }

        // Set the correct table to avoid confusion
        protected override string tableName { get { return "stages"; } }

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
        public int session { get; set; }

        public override string insertString
        {
            get
            {
                return " (session)"
                 + " VALUES (" + session + ")";
            }
        }

        public override string updateString
        {
            get
            {
                // Only the session column is written on update; for session 4 this yields
                // "session=4".
                return "session=" + session;
            }
        }

        public static List<Stage> FindBySession(SimpleSQLManager database, int objId)
        {
            // Stages come back in ascending id order.
            return database.Query<Stage>("SELECT * FROM stages WHERE session = ? ORDER BY id ASC", objId);
        }

        public static Stage Find(SimpleSQLManager database, int objId)
        {
            List<Stage> stages = database.Query<Stage>("SELECT * FROM stages WHERE id = ? ORDER BY id ASC", objId);
            if (stages.Count > 0)
                return stages[0];
            return null;
        }

        public Session GetSession(SimpleSQLManager database)
        {
            return Session.Find(database, session);
        }


        public List<Mark> GetMarks(SimpleSQLManager database)
        {
            return Mark.FindByStage(database, id);
        }
	}
}
