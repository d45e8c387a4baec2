/*
 * Data-contract wrapper holding a list of ExportDataJSON entries; the list is null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SolveNex.Models.Content.JSON
{
    [DataContract]
    public class ExportDataListJSON
    {
        [DataMember]
        public List<ExportDataJSON> exportDataJsonList { get; set; }

    }
}
