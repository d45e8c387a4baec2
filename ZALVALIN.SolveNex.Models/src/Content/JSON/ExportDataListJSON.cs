/*
 * Data contract that wraps a list of ExportDataJSON under exportDataJsonList.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZALVALIN.SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ExportDataListJSON
    {
        [DataMember]
        public List<ExportDataJSON> exportDataJsonList { get; set; }
    }
}
