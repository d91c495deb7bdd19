using System.Xml.Serialization;
using UnityEngine;
using SimpleSQL;
//This class holds player stats in game, and is 
//designed to be used with the SimpleSQL (REQUIRED!) Plugin
    public class PlayerStats {

        public PlayerStats() {
		}
        /// <summary>
        /// With PrimaryKey, AutoIncrement lets the database assign each new player's ID on insert.
        /// </summary>
        [AutoIncrement]
        [PrimaryKey]
        public int PlayerID { get; set; }
        public string PlayerName { get; set; }
        public int TotalKills { get; set; }
        public int Points { get; set; }

}
