// Stand-in for CENTUM VP: reads the FCS reference lists from the sectioned file at the opened path
// ([EngUnit] UnitID,Unit; [SwitchLabel] LabelID,Label1..Label4; [UserGroup] UserGroupID,UserGroupName).
using System;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper.libbkeeda
{
    /// <summary>
    /// FCS reference data access.
    /// </summary>
    public class ChxBKEEdaRefCom : IDisposable
    {
        private string path;

        /// <summary>
        /// Opens the file; CHX_BKE_REF_ERR_OPEN when it is missing.
        /// </summary>
        public uint DbOpen(string filePath, bool isExclusive, bool isReadOnly)
        {
            if (!File.Exists(filePath))
            {
                return (uint)ChxBKEEdaRefComErrCode.CHX_BKE_REF_ERR_OPEN;
            }

            path = filePath;
            return (uint)ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS;
        }

        /// <summary>
        /// Reads [EngUnit].
        /// </summary>
        public uint GetEngUnitList(List<ChxBKEUnitTbl> list)
        {
            return Read("EngUnit", r => list.Add(new ChxBKEUnitTbl { UnitID = int.Parse(r[0]), Unit = r[1] }));
        }

        /// <summary>
        /// Reads [SwitchLabel].
        /// </summary>
        public uint GetSwitchLabelList(List<ChxBKELabelTbl> list)
        {
            return Read("SwitchLabel", r => list.Add(new ChxBKELabelTbl { LabelID = int.Parse(r[0]), Label1 = r[1], Label2 = r[2], Label3 = r[3], Label4 = r[4] }));
        }

        /// <summary>
        /// Reads [UserGroup].
        /// </summary>
        public uint GetUserGroupTblList(List<ChxBKEUserGroupTbl> list)
        {
            return Read("UserGroup", r => list.Add(new ChxBKEUserGroupTbl { UserGroupID = int.Parse(r[0]), UserGroupName = r[1] }));
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void DbClose()
        {
            path = null;
        }

        /// <summary>
        /// Releases the accessor.
        /// </summary>
        public void Dispose()
        {
            path = null;
        }

        private uint Read(string section, Action<string[]> add)
        {
            List<string[]> records = StandIn.ReadSection(path, section);
            if (records == null)
            {
                return (uint)ChxBKEEdaRefComErrCode.CHX_BKE_REF_ERR_NO_DATA;
            }

            records.ForEach(add);
            return (uint)ChxBKEEdaRefComErrCode.CHX_BKE_REF_SUCCESS;
        }
    }

    /// <summary>
    /// Engineering unit.
    /// </summary>
    public class ChxBKEUnitTbl
    {
        public int UnitID { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// Switch label.
    /// </summary>
    public class ChxBKELabelTbl
    {
        public int LabelID { get; set; }
        public string Label1 { get; set; }
        public string Label2 { get; set; }
        public string Label3 { get; set; }
        public string Label4 { get; set; }
    }

    /// <summary>
    /// User group.
    /// </summary>
    public class ChxBKEUserGroupTbl
    {
        public int UserGroupID { get; set; }
        public string UserGroupName { get; set; }
    }
}
