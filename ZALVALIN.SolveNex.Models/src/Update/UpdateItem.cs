/*
 * Maps an UpdateItem row for one update: its version, request URL, item type, executable names,
 * download path, configuration data, status, UTC start and finish times, and a sync flag.
 */
using System;
using Dapper.Contrib.Extensions;

namespace ZALVALIN.SolveNex.Models.Update
{
    [Table("UpdateItem")]
    public class UpdateItem
    {
       /// <summary>
       /// Carries both Dapper.Contrib's ExplicitKey and sqlite-net's PrimaryKey, so both libraries
       /// treat the Id string as the caller-supplied key.
       /// </summary>
       [ExplicitKey]
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string UpgradeCode { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public string RequestUrl { get; set; }
        public UpdateItemType ItemType { get; set; }
        public string ExecutableNames { get; set; }
        /// <summary>
        /// The Utc suffix is not enforced, so a DateTime of any Kind can be assigned to either
        /// date.
        /// </summary>
        public DateTime UpdateStartDateUtc { get; set; }
        public DateTime UpdateFinishDateUtc { get; set; }
        public UpdateStatus Status { get; set; }
        public string DownloadPath { get; set; }
        public string Configurations { get; set; }
        /// <summary>
        /// An int version for Configurations, kept separately from the string Version.
        /// </summary>
        public int ConfigVersion { get; set; }
        public string ConfigInstallPath { get; set; }
        public bool IsSynced { get; set; }
    }
}
