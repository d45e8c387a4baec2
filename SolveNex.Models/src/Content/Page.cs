/*
 * Stored page keyed by Id and built from a PageJSONData; the thumbnail stem becomes a relative
 * image path.
 */
using System;
using SolveNex.Models.Content.JSON;
using SQLite;

namespace SolveNex.Models.Content
{
    public class Page
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Coursename { get; set; }
        public int Classroom { get; set; }
        public string Thumbnail { get; set; }
        public bool Assesment { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// The JSON constructor sets neither SortOrder nor Visible, so they start as 0 and false.
        /// </summary>
        public int SortOrder { get; set; }
        public string PageType { get; set; }
        public string Owner { get; set; }
        public bool Visible { get; set; }

        public Page(PageJSONData pageJSON)
        {
            Id = pageJSON.id;
            Title = pageJSON.title;
            Code = pageJSON.code;
            Description = pageJSON.description;
            Coursename = pageJSON.coursename;
            Classroom = pageJSON.classroom;
            // Builds the path from the page id and the thumbnail stem: id "p1" with thumbnail
            // "cover" gives "RICHBOOKEXPORT/PAGES/p1/cover.jpg". Concatenation turns a null stem
            // into an empty string, which gives "RICHBOOKEXPORT/PAGES/p1/.jpg".
            Thumbnail = "RICHBOOKEXPORT/PAGES/" + pageJSON.id + "/" + pageJSON.thumbnail + ".jpg";
            Assesment = pageJSON.assesment;
            Type = pageJSON.type;
            PageType = pageJSON.pageType;
            Owner = pageJSON.owner;
        }
        public Page()
        {
        }
    }

}
