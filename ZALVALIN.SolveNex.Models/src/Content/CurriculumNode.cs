/*
 * Dapper.Contrib row for table CurriculumNode. It is filled by copying fields from a
 * CurriculumNodeJSONData, or left empty for Dapper to populate.
 */
using Dapper.Contrib.Extensions;
using ZALVALIN.SolveNex.Models.Content.JSON;

namespace ZALVALIN.SolveNex.Models.Content
{
    [Table("CurriculumNode")]
    public class CurriculumNode
    {
        /// <summary>
        /// ExplicitKey means the caller supplies ID on insert; the database does not generate it.
        /// </summary>
        [ExplicitKey]
        public string ID { get; set; }
        public string SOID { get; set; }
        public string NAME { get; set; }
        public string PARENT_ID { get; set; }
        public string PARENT_NAME { get; set; }
        public int SORT_ORDER { get; set; }
        public string TOPNODE_ID { get; set; }
        public bool IS_LEAF { get; set; }
        public string PATH_LIST { get; set; }
        public int OBJECT_COUNT{ get; set; }
        public int EXAM_COUNT { get; set; }
        public int NONLEAF_CHILD_COUNT { get; set; }
        public int ICON_DRAWABLE { get; set; }

        /// <summary>
        /// Copies each matching JSON field. sortOrder is not copied and PARENT_NAME has no JSON
        /// source, so SORT_ORDER stays 0 and PARENT_NAME stays null. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public CurriculumNode(CurriculumNodeJSONData curriculumNodeJSON)
        {
            this.ID = curriculumNodeJSON.id;
            this.SOID = curriculumNodeJSON.soId;
            this.NAME = curriculumNodeJSON.name;
            this.PARENT_ID = curriculumNodeJSON.parentId;
            this.TOPNODE_ID = curriculumNodeJSON.topnodeId;
            this.IS_LEAF = curriculumNodeJSON.isLeaf;
            this.PATH_LIST = curriculumNodeJSON.pathList;
            this.OBJECT_COUNT = curriculumNodeJSON.objectCount;
            this.EXAM_COUNT = curriculumNodeJSON.examCount;
            this.NONLEAF_CHILD_COUNT = curriculumNodeJSON.nonLeafChildCount;
            this.ICON_DRAWABLE = curriculumNodeJSON.iconDrawable;
        }

        /// <summary>
        /// Parameterless constructor that Dapper uses when it builds rows from query results.
        /// </summary>
        public CurriculumNode() { }
    }
}
