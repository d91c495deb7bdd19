using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleSQL;
using System.Linq;

namespace ST.Database
{
    /// <summary>
    /// 	This represents a Session and connects it to the profile and target
    /// </summary>
    public class Session : BaseRecord
    {
        public static Session Selected = null;
        public static List<Session> History = new List<Session>();

        /// <summary>
        /// A fixed pool of five colours handed out to sessions: Reserve takes one, Return gives it
        /// back.
        /// </summary>
        public class SessionColor
        {
            public Session session;
            public Color color;

            public SessionColor(Color color)
            {
                this.color = color;
            }

            static Stack<SessionColor> _Cache = new Stack<SessionColor>();
            public static List<SessionColor> Current = new List<SessionColor>(); 

            static SessionColor()
            {
                Reset();
            }

            /// <summary>
            /// Returns null when all five colours are taken or session is null.
            /// </summary>
            public static SessionColor Reserve(Session session)
            {
                if (_Cache.Count == 0)
                {
                    return null;
                }

                if(session==null)
                {
                    return null;
                }

                // Stack order gives cyan first, then magenta, green, blue, red.
                SessionColor c = _Cache.Pop();
                c.session = session;
                Current.Add(c);
                return c;
            }

            public static SessionColor Return(Session session)
            {
                if(session==null)
                {
                    return null;
                }

                // Matches on id, not reference, so another instance of the same saved session
                // returns its colour; it returns right after Remove, so changing the list inside
                // the loop does not reach the next step.
                foreach (SessionColor item in Current)
                {
                    // Entries in Current always have a session, because Reserve refuses null.
                    if (item.session.id == session.id)
                    {
                        Current.Remove(item);
                        _Cache.Push(item);
                        item.session = null;
                        return item;
                    }
                }

                return null;

            }

            /// <summary>
            /// Takes back every colour, including those still held in Current.
            /// </summary>
            public static void Reset()
            {
                Current.Clear();
                _Cache.Clear();
                _Cache.Push(new SessionColor(Color.red));
                _Cache.Push(new SessionColor(Color.blue));
                _Cache.Push(new SessionColor(Color.green));
                _Cache.Push(new SessionColor(Color.magenta));
                _Cache.Push(new SessionColor(Color.cyan));
            }

        }


        
        /// <summary>
        /// 	This colors list represents the complete list of availale colors
        /// </summary>
        private static List<UnityEngine.Color> AvailableColors = new List<Color>();

        /// <summary>
        /// 	This colors stack contains the list of colors remaining available in the stack. When a color is retrieved,
        ///     it gets removed from this stack, when a color is returned, it gets added back in.
        ///     It prevents positioning to of the same color objects on top of the each other
        /// </summary>
        private static Stack<UnityEngine.Color> ColorQueue = new Stack<Color>();

        /// <summary>
        /// 	Represents the list of colors used by the current session 
        /// </summary>
        public static List<Color> HistoryColors = new List<Color>();

        /// <summary>
        /// 	Represent the notes property of the current session
        /// </summary>
        public static string Notes = string.Empty;

        /// <summary>
        /// 	Do the static initialization of the agent
        /// </summary>
        static Session()
        {
            // The following colors will be added
            AvailableColors.Add(Color.red);
            AvailableColors.Add(Color.blue);
            AvailableColors.Add(Color.green);
            AvailableColors.Add(Color.magenta);
            AvailableColors.Add(Color.cyan);
            // We initialize the queue
            ColorReset();
        }

        /// <summary>
        /// Date and time are stored as short text in the current culture.
        /// </summary>
        public Session()
        {
            date = DateTime.Now.ToShortDateString();
            time = DateTime.Now.ToShortTimeString();
        }

        // Using the selected profile
        public static Session GetDefault()
        {
            if (Selected != null)
                return Selected;

            Selected = new Session();
            Selected.profile = Profile.GetDefault().id;
            Selected.target = Target.Current != null ? Target.Current.id : 0;
            Selected.Save(BaseRecord.Database);
            return Selected;
        }


        /// <summary>
        ///  Returns whether a colors is available
        /// </summary>
        /// <returns><c>true</c> if this instance is colors available; otherwise, <c>false</c>.</returns>
        public static bool ColorsAvailable()
        {
            return ColorQueue.Count > 0;
        }

        /// <summary>
        ///  Retrieves a color from the available colors queue
        /// </summary>
        /// <returns>The retrieve.</returns>
        public static Color ColorRetrieve()
        {
            // White is returned when the queue is empty and is not added to HistoryColors.
            Color color = Color.white;

            if (ColorQueue.Count == 0)
            {
                return color;
            }

            color = ColorQueue.Pop();
            HistoryColors.Add(color);
            return color;
        }

        /// <summary>
        ///  Adds a retrieved color back to the queue
        /// </summary>
        /// <param name="color">Color.</param>
        public static void ColorReturn(Color color)
        {
            // Only colours handed out by ColorRetrieve go back, and each only once per retrieval,
            // so the queue cannot grow past the five colours.
            if (HistoryColors.Contains(color))
            {
                HistoryColors.Remove(color);
                ColorQueue.Push(color);
                return;
            }
        }

        /// <summary>
        ///  Resets the queue so that it contains all again
        /// </summary>
        public static void ColorReset()
        {
            ColorQueue.Clear();
            HistoryColors.Clear();
            // A stack built from a list pops the last item first, so cyan comes out first.
            ColorQueue = new Stack<Color>(AvailableColors);
        }

        // Set the correct table to avoid confusion
        protected override string tableName { get { return "sessions"; } }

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
        public int profile { get; set; }

        public int target { get; set; }

        public string date { get; set; }

        public string time { get; set; }
        
        public string notes { get; set; }

        public override string insertString
        {
            get
            {
                // date, time and notes are escaped text; profile and target are unquoted ids.
                return " (profile,target,date,time,notes)"
                 + " VALUES (" + profile + ", " + target + ", '" + Escape(date)
                + "', '" + Escape(time) + "', '" + Escape(notes) + "')";
            }
        }

        public override string updateString
        {
            get
            {
                return "profile=" + profile + ", target=" + target + ",date='" + Escape(date) + "',time='" + Escape(time) + "',notes='" + Escape(notes) + "'";
            }
        }

        // Doubles single quotes so that a text value stays inside its SQL literal
        private static string Escape(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        // id = profileId
        public static List<Session> FindByProfile(SimpleSQLManager database, int objId)
        {
            // Newest sessions come first, the reverse of stages and marks.
            return database.Query<Session>("SELECT * FROM sessions WHERE profile = ? ORDER BY id DESC", objId);
        }

        
        public static List<Session> FindAll(SimpleSQLManager database)
        {
            return database.Query<Session>("SELECT * FROM sessions WHERE id >0  ORDER BY id DESC");
        }
        // id = targetId
        public static List<Session> FindByTarget(SimpleSQLManager database, int objId)
        {
            return database.Query<Session>("SELECT * FROM sessions WHERE target = ? ORDER BY id DESC", objId);
        }

        public static Session Find(SimpleSQLManager database, int objId)
        {
            List<Session>sessions= database.Query<Session>("SELECT * FROM sessions WHERE id = ? ORDER BY id DESC", objId);

            if (sessions.Count > 0)
                return sessions[0];
            return null;
        }

        public Profile GetProfile(SimpleSQLManager database)
        {
            return Profile.Find(database, profile);
        }

        public List<Stage> GetStages(SimpleSQLManager database)
        {
            return Stage.FindBySession(database, id);
        }
    }
}
