/*
 * Flat record of a resource item's title, item number, long description, links, keyword and type,
 * all stored as strings with no logic.
 */
using System;

namespace ZALVALIN.SolveNex.Models.Sharepoint
{
    public class SPResourceItem
    {
        public string Title { get; set; }
        public string ItemNumber { get; set; }
        public string LongDesc { get; set; }
        public string Link { get; set; }
        public string ThumbnailLink { get; set; }
        public string Keyword { get; set; }
        public string Type { get; set; }
    }
}
