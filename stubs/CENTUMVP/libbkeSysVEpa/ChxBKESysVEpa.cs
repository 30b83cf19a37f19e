// Stand-in for CENTUM VP: the matrices of a station, read from [Matrix] (name) of its station.txt.
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVEpa
{
    /// <summary>
    /// System view data of a station.
    /// </summary>
    public static class ChxBKESysVEpa
    {
        /// <summary>
        /// Adds the matrix names of the station to the list; non-zero when the station has none.
        /// </summary>
        public static uint ChxSysVGetMatrixList(string project, string station, List<string> list)
        {
            List<string[]> records = StandIn.ReadSection(StandIn.StationFile(project, station), "Matrix");
            if (records == null)
            {
                return 0x20000301;
            }

            foreach (string[] record in records)
            {
                list.Add(record[0]);
            }

            return 0;
        }
    }
}
