namespace SimpleSQL
{
    /// <summary>
    /// One subclass per schema version; DatabaseUpgrader finds, orders and runs them by version.
    /// </summary>
    public abstract class UpgradePath
    {
        /// <summary>
        /// The database version this upgrade is referencing
        /// </summary>
        public abstract int version { get; }

        /// <summary>
        /// Actually performs the upgrade
        /// </summary>
        /// <param name="database">The working database</param>
        public abstract void Update(SimpleSQLManager database);
    }

    /// <summary>
    /// Extension methods for the SimpleSQLManager class
    /// </summary>
    public static class SimpleSQLManagerExtensions
    {
        /// <summary>
        /// Returns last inserted id
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public static int LastInsert(this SimpleSQLManager db, string tableName)
        {
            // Expects the table's key column to be named ID, with the newest row holding the
            // highest value.
            var result = db.Query<LastInsertRecord>("SELECT MAX(ID) as LastID FROM " + tableName);
            if (result.Count > 0)
                return result[0].LastID;
            // Zero when the query gives back no rows.
            return 0;
        }
    }

    /// <summary>
    /// Simple record to store the last inserted id
    /// </summary>
    public class LastInsertRecord
    {
        public int LastID { get; set; }
    }

}
