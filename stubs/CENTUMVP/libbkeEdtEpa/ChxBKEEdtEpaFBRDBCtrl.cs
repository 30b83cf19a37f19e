// Stand-in for CENTUM VP: the FBR database of a station, read from [FBRDevice] (tag) and [FBRBlock] (device, block ID) of its station.txt.
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeEdtEpa
{
    /// <summary>
    /// FBR database of a station.
    /// </summary>
    public class ChxBKEEdtEpaFBRDBCtrl : IDisposable
    {
        /// <summary>Code of a station, section or device without data.</summary>
        private const uint NoData = 0x20000101;

        /// <summary>
        /// Opens the FBR database of a station; non-zero when the station has no data.
        /// </summary>
        public uint OpenFBRDB(string project, string station)
        {
            return StandIn.ReadSection(StandIn.StationFile(project, station), "FBRDevice") == null ? NoData : 0;
        }

        /// <summary>
        /// Adds the device tags of the station to the list; newest, as they are read from the station file itself.
        /// </summary>
        public uint GetDeviceList(string project, string station, List<string> list, ref bool newest)
        {
            List<string[]> records = StandIn.ReadSection(StandIn.StationFile(project, station), "FBRDevice");
            if (records == null)
            {
                return NoData;
            }

            foreach (string[] record in records)
            {
                list.Add(record[0]);
            }

            newest = true;
            return 0;
        }

        /// <summary>
        /// Adds the block IDs of a device to the list, newest as read from the station file; non-zero when the device has none.
        /// </summary>
        public uint GetBlockIDList(string project, string station, string device, List<string> list, ref bool newest)
        {
            List<string[]> records = StandIn.ReadSection(StandIn.StationFile(project, station), "FBRBlock") ?? new List<string[]>();
            foreach (string[] record in records)
            {
                if (record[0] == device)
                {
                    list.Add(record[1]);
                }
            }

            newest = true;
            return list.Count == 0 ? NoData : 0;
        }

        /// <summary>
        /// Closes the FBR database of a station.
        /// </summary>
        public uint CloseFBRDB(string project, string station)
        {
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
