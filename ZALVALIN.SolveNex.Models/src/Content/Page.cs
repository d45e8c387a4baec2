/*
 * Dapper.Contrib row for table Page, built from PageJSONData, with the thumbnail turned into a
 * relative path.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;
using System;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("Page")]
    public class Page
    {
        [ExplicitKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Coursename { get; set; }
        public int Classroom { get; set; }
        public string Thumbnail { get; set; }
        public bool Assesment { get; set; }
        public int Type { get; set; }
        public int SortOrder { get; set; }
        public string PageType { get; set; }
        public string Owner { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// SortOrder and Visible are not set, so they start at 0 and false; the JSON event lists
        /// are not read.
        /// </summary>
        public Page(PageJSONData pageJSON)
        {
            this.Id = pageJSON.id;
            this.Title = pageJSON.title;
            this.Code = pageJSON.code;
            this.Description = pageJSON.description;
            this.Coursename = pageJSON.coursename;
            this.Classroom = pageJSON.classroom;
            // Example: id 'p1' and thumbnail 'cover' give 'RICHBOOKEXPORT/PAGES/p1/cover.jpg'. A
            // null thumbnail concatenates as empty, giving 'RICHBOOKEXPORT/PAGES/p1/.jpg', and a
            // value already ending in '.jpg' ends in '.jpg.jpg'.
            this.Thumbnail = "RICHBOOKEXPORT/PAGES/" + pageJSON.id + "/" + pageJSON.thumbnail + ".jpg";
            this.Assesment = pageJSON.assesment;
            this.Type = pageJSON.type;
            this.PageType = pageJSON.pageType;
            this.Owner = pageJSON.owner;
        }
        public Page() { }
    }
}
