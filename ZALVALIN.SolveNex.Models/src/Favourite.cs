/*
 * Favourite maps the Favourite table through Dapper.Contrib, keyed by the Id string.
 * FavouriteResponse wraps a list of favourites with an operation message, code, success flag and
 * total count.
 */
using System;
using System.Collections.Generic;
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content;
using ZALVALIN.SolveNex.Models.Content.JSON;

namespace ZALVALIN.SolveNex.Models
{
    [Table("Favourite")]
    public class Favourite
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public int Classroom { get; set; }
        public string CourseName { get; set; }
        /// <summary>
        /// A long rather than a DateTime, so its unit is set by whoever fills it.
        /// </summary>
        public long CreateDate { get; set; }
        public string Type { get; set; }
        public string ShareType { get; set; }
        public string SharedBranchId { get; set; }
        /// <summary>
        /// ResourceCount is a separate int, not computed from ResourceList.
        /// </summary>
        public int ResourceCount { get; set; }
        public string OwnerName { get; set; }
        public bool Cloned { get; set; }

        public List<PlayableJSONData> ResourceList { get; set; }
    }

    public class FavouriteResponse
    {
        public string OperationMessage { get; set; }
        public string OperationCode { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// TotalRecords is set independently, so it can differ from FavouriteList.Count.
        /// </summary>
        public int TotalRecords { get; set; }
        public List<Favourite> FavouriteList { get; set; }
    }
}
