// Stand-in for CENTUM VP: the instrument drawings of a station, read from [InstDrawing] (name) of its station.txt.
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.BKEEdtCtlDrw
{
    /// <summary>
    /// Drawing utilities of a station.
    /// </summary>
    public class ChxBKEDrwUtil : IDisposable
    {
        /// <summary>
        /// Adds the instrument drawing names of the station to the list; non-zero when the station has none.
        /// </summary>
        public uint CreateInstList(string project, string station, List<string> list)
        {
            List<string[]> records = StandIn.ReadSection(StandIn.StationFile(project, station), "InstDrawing");
            if (records == null)
            {
                return 0x20000601;
            }

            foreach (string[] record in records)
            {
                list.Add(record[0]);
            }

            return 0;
        }

        /// <summary>
        /// Releases nothing: the stand-in holds no resource.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
