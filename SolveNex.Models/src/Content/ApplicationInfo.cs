/*
 * sqlite-net row recording an app identifier, its version and a creation time.
 */
using SQLite;
using System;

namespace SolveNex.Models.Content
{
    public class ApplicationInfo
    {
        /// <summary>
        /// The database assigns Id on insert, so new rows can leave it at zero.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string AppId { get; set; }
        public string Version { get; set; }
        public DateTime CreateDate { get; set; }

    }
}
