/*
 * Wraps a list of exam answer records under savedResources.
 */
using System.Collections.Generic;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    public class ExamResultListJSONData
    {
        public List<ExamResultItemJSONData> savedResources { get; set; }
    }
}
