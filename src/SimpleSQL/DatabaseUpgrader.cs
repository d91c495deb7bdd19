using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SimpleSQL
{
    /// <summary>
    /// Core interface for database upgrades
    /// </summary>
    [AddComponentMenu("SimpleSQL/Database Upgrader")]
    public class DatabaseUpgrader : MonoBehaviour
    {
        /// <summary>
        /// The connected database
        /// </summary>
        public SimpleSQLManager database;

        /// <summary>
        /// Allows you to always upgrade if needed
        /// </summary>
        public bool alwaysUpgrade = false;

        /// <summary>
        /// Preference key to store the DB version
        /// </summary>
        public string versionPref = "DBVersion";

        /// <summary>
        /// Called after the script instance is loaded.  Does upgrade verification
        /// </summary>
        void Awake()
        {
            Debug.Log("Checking database....");

            //Get all upgraders
            var list = new List<UpgradePath>();

            //Load all upgrade classes
            var paths = GetClasses(typeof(UpgradePath));

            //Create all upgrade classes
            foreach (var type in paths)
            {
                // Each upgrade class needs a public parameterless constructor for this call.
                list.Add((UpgradePath)System.Activator.CreateInstance(type));
            }

            // Sorting by version makes upgrades apply oldest first, so each one sees the schema
            // left by the one before.
            list = list.OrderBy(x => x.version).ToList();


            foreach (var path in list)
            {
                // A path runs only if its version is above the stored one (0 when nothing is
                // stored), or on every start when alwaysUpgrade is set.
                if(PlayerPrefs.GetInt(versionPref, 0) < path.version || alwaysUpgrade)
                {
                    Debug.Log("Upgrading database to v" + path.version + " ....");
                    path.Update(database);
                    // Recorded only after Update returns, so a path that throws is not marked done
                    // and runs again on the next start.
                    PlayerPrefs.SetInt(versionPref, path.version);

                    Debug.Log("Upgrade complete!");
                }
            }

            Debug.Log("Database verified!");
        }

        /// <summary>
        /// Gets all types of specified a class
        /// </summary>
        /// <param name="baseType"></param>
        /// <returns></returns>
        public static List<System.Type> GetClasses(System.Type baseType)
        {
            // Only types in the calling assembly are found, and IsSubclassOf leaves out
            // UpgradePath itself.
            return System.Reflection.Assembly.GetCallingAssembly().GetTypes()
                .Where(type => type.IsSubclassOf(baseType)).ToList();
        }
    }
}
