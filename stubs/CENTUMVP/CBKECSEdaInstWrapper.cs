// Stand-in for CENTUM VP: an FCS's instrument definitions, read from [DataItem] (or [DataItem0015sp]) (type, DataItemName, DataType, DataSize, TableNo, Array1, Array2, CheckMethods) and [AlarmStatus] (type, status) of its station.txt.
using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Instrument definitions of an FCS.
    /// </summary>
    public class CBKECSEdaInstWrapper : IDisposable
    {
        /// <summary>Code of an FCS or instrument type without data.</summary>
        private const uint NoData = 0x20000501;

        /// <summary>Whether ReadFile reads the 0015sp data items.</summary>
        private bool useInst0015sp;

        /// <summary>Data item records read by ReadFile.</summary>
        private List<string[]> dataItems;

        /// <summary>Alarm status records read by ReadFile.</summary>
        private List<string[]> alarmStatuses;

        /// <summary>
        /// Makes ReadFile read [DataItem0015sp] instead of [DataItem].
        /// </summary>
        public void SetUseInst0015sp(bool use)
        {
            this.useInst0015sp = use;
        }

        /// <summary>
        /// Reads the instrument definitions of an FCS; non-zero when the FCS has no data.
        /// </summary>
        public uint ReadFile(string project, string fcs)
        {
            string path = StandIn.StationFile(project, fcs);
            if (path == null || !System.IO.File.Exists(path))
            {
                return NoData;
            }

            this.dataItems = StandIn.ReadSection(path, this.useInst0015sp ? "DataItem0015sp" : "DataItem") ?? new List<string[]>();
            this.alarmStatuses = StandIn.ReadSection(path, "AlarmStatus") ?? new List<string[]>();
            return 0;
        }

        /// <summary>
        /// Gets the data items of an instrument type; non-zero when it has none.
        /// </summary>
        public uint GetDataItems(string instType, out List<DataItemInfo> list)
        {
            list = new List<DataItemInfo>();
            foreach (string[] record in this.dataItems)
            {
                if (record[0] == instType)
                {
                    list.Add(new DataItemInfo
                    {
                        DataItemName = record[1],
                        DataType = int.Parse(record[2]),
                        DataSize = int.Parse(record[3]),
                        TableNo = int.Parse(record[4]),
                        Array1 = int.Parse(record[5]),
                        Array2 = int.Parse(record[6]),
                        CheckMethods = int.Parse(record[7]),
                    });
                }
            }

            return list.Count == 0 ? NoData : 0;
        }

        /// <summary>
        /// Counts the alarm statuses of an instrument type.
        /// </summary>
        public int GetAlarmStatusNumber(string instType)
        {
            return this.alarmStatuses.FindAll(record => record[0] == instType).Count;
        }

        /// <summary>
        /// Releases nothing: the stand-in holds no resource.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// One data item of an instrument type.
    /// </summary>
    public class DataItemInfo
    {
        public string DataItemName { get; set; }

        public int DataType { get; set; }

        public int DataSize { get; set; }

        public int TableNo { get; set; }

        public int Array1 { get; set; }

        public int Array2 { get; set; }

        public int CheckMethods { get; set; }
    }
}
