/*
 * Wraps the result items under savedResources; the list stays null until assigned.
 */
using System.Collections.Generic;

namespace SolveNex.Models.Content.JSON
{
    public class ExamResultListJSONData
    {
        public List<ExamResultItemJSONData> savedResources
        {
            get;
            set;
        }
        public ExamResultListJSONData()
        {

        }
    }
}
