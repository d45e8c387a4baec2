/*
 * Plain holder for one curriculum node as received in JSON. CurriculumNode's constructor copies it
 * field by field.
 */
namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class CurriculumNodeJSONData
    {
        public string id { get; set; }
        public string soId { get; set; }
        public string name { get; set; }
        public string parentId { get; set; }
        /// <summary>
        /// CurriculumNode's constructor does not read this, so the value never reaches SORT_ORDER.
        /// </summary>
        public int sortOrder { get; set; }
        public string topnodeId { get; set; }
        public bool isLeaf { get; set; }
        public string pathList { get; set; }
        public int objectCount { get; set; }
        public int examCount { get; set; }
        public int nonLeafChildCount { get; set; }
        public int iconDrawable { get; set; }
    }
}
