// Stand-in for CENTUM VP: the sequence library of a station, read from [SeqLib] (kind, name, comment: the rest of the record) of its station.txt.
using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSEQLibepa
{
    /// <summary>
    /// Sequence library of a station.
    /// </summary>
    public static class ChxBKESeqLibEpa
    {
        /// <summary>
        /// Adds the entries of a kind to the list; non-zero when the station has no sequence library.
        /// </summary>
        public static uint ChxFCSSEQLibEpaGetSeqList(string project, string station, uint seqKind, List<ChxFCSSEQLibEpaSeqList> list)
        {
            List<string[]> records = StandIn.ReadSection(StandIn.StationFile(project, station), "SeqLib");
            if (records == null)
            {
                return 0x20000201;
            }

            foreach (string[] record in records)
            {
                if (uint.Parse(record[0]) == seqKind)
                {
                    list.Add(new ChxFCSSEQLibEpaSeqList { Name = record[1], Comment = string.Join(",", record.Skip(2)) });
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// One sequence library entry.
    /// </summary>
    public class ChxFCSSEQLibEpaSeqList
    {
        public string Name { get; set; }

        public string Comment { get; set; }
    }
}
