// Stand-in for CENTUM VP: an FCS's Const3 properties, read from [FCSConst3] (BlockActFlag, FcsExtOption, SystemCabinetHKU, CalAlarm, CommandLine) of its station.txt.
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeSysVFile
{
    /// <summary>
    /// System view file of an FCS.
    /// </summary>
    public class ChxBKESVFileFcsl : IDisposable
    {
        /// <summary>Code of a station or section without data.</summary>
        private const uint NoData = 0x20000401;

        /// <summary>The station's data file, null until Init succeeds.</summary>
        private string path;

        /// <summary>
        /// Opens the file of a station; non-zero when the station has no data.
        /// </summary>
        public uint Init(string project, string station, uint openMode)
        {
            string file = StandIn.StationFile(project, station);
            if (file == null || !System.IO.File.Exists(file))
            {
                return NoData;
            }

            this.path = file;
            return 0;
        }

        /// <summary>
        /// Gets the FCS Const3 properties; non-zero when the station has none.
        /// </summary>
        public uint GetFCSConst3Property(out ChxBKESVFcsConst3Property property)
        {
            property = new ChxBKESVFcsConst3Property();
            List<string[]> records = StandIn.ReadSection(this.path, "FCSConst3");
            if (records == null || records.Count == 0)
            {
                return NoData;
            }

            string[] record = records[0];
            property.BlockActFlag = int.Parse(record[0]);
            property.FcsExtOption = int.Parse(record[1]);
            property.SystemCabinetHKU = int.Parse(record[2]);
            property.CalAlarm = int.Parse(record[3]);
            property.CommandLine = int.Parse(record[4]);
            return 0;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public uint Exit()
        {
            this.path = null;
            return 0;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Dispose()
        {
            this.Exit();
        }
    }

    /// <summary>
    /// FCS Const3 properties.
    /// </summary>
    public struct ChxBKESVFcsConst3Property
    {
        public int BlockActFlag;

        public int FcsExtOption;

        public int SystemCabinetHKU;

        public int CalAlarm;

        public int CommandLine;
    }
}
