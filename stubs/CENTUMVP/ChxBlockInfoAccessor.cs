// Stand-in for CENTUM VP: parses block source data in the sectioned text format:
// [Block] tag,blockType,chkNo,csSrc,inst  [Item] tag,key,recNo,data,dispItem,defaultEdit,childFlg
// [Column] tag,key,dataID,dataIndex,title,type,min,max,maxLen,checkFnc,checkFncParm,cmbDataFnc,comboItems(;),titleIDs(;)
// [GCNC] tag,recNo,destBlkKind,destChkNo
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// Creation of block lists.
    /// </summary>
    public interface IChxBlockInfoAccessor : IDisposable
    {
        List<ChxBKEMfbBlockInfo> CreateBlockInfoList(string sourceData, ref uint errorCode);
    }

    /// <summary>
    /// A block: its detail items and GCNC links.
    /// </summary>
    public class ChxBKEMfbBlockInfo
    {
        public string BlockType { get; set; }
        public int ChkNo { get; set; }
        public string CsSrc { get; set; }
        public string Inst { get; set; }
        public string TagName { get; set; }
        public Dictionary<string, ChxBKEMfbItemInf> DetailDataMap { get; set; } = new Dictionary<string, ChxBKEMfbItemInf>();
        public List<ChxBKEMfbGCNCInfo> GCNCInfAry { get; set; } = new List<ChxBKEMfbGCNCInfo>();
    }

    /// <summary>
    /// A detail item of a block; ColData is null when the item has no column data.
    /// </summary>
    public class ChxBKEMfbItemInf
    {
        public bool ChildFlg { get; set; }
        public string Data { get; set; }
        public bool DefaultEdit { get; set; }
        public string DispItem { get; set; }
        public int RecNo { get; set; }
        public ChxCBKEColData ColData { get; set; }
    }

    /// <summary>
    /// A GCNC link of a block.
    /// </summary>
    public class ChxBKEMfbGCNCInfo
    {
        public string DestBlkKind { get; set; }
        public int DestChkNo { get; set; }
        public int RecNo { get; set; }
    }

    /// <summary>
    /// Parses block source data.
    /// </summary>
    public class ChxBlockInfoAccessor : IChxBlockInfoAccessor
    {
        /// <summary>
        /// Parses the source data; errorCode 1 when it is malformed.
        /// </summary>
        public List<ChxBKEMfbBlockInfo> CreateBlockInfoList(string sourceData, ref uint errorCode)
        {
            var blocks = new Dictionary<string, ChxBKEMfbBlockInfo>();
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, sourceData);
                foreach (var r in StandIn.ReadSection(path, "Block") ?? throw new FormatException("no [Block] section"))
                {
                    blocks.Add(r[0], new ChxBKEMfbBlockInfo { TagName = r[0], BlockType = r[1], ChkNo = int.Parse(r[2]), CsSrc = r[3], Inst = r[4] });
                }

                foreach (var r in StandIn.ReadSection(path, "Item") ?? new List<string[]>())
                {
                    blocks[r[0]].DetailDataMap.Add(r[1], new ChxBKEMfbItemInf { RecNo = int.Parse(r[2]), Data = r[3], DispItem = r[4], DefaultEdit = bool.Parse(r[5]), ChildFlg = bool.Parse(r[6]) });
                }

                foreach (var r in StandIn.ReadSection(path, "Column") ?? new List<string[]>())
                {
                    blocks[r[0]].DetailDataMap[r[1]].ColData = new ChxCBKEColData
                    {
                        DataID = r[2], DataIndex = int.Parse(r[3]), Title = r[4], Type = int.Parse(r[5]), Min = r[6], Max = r[7], MaxLen = int.Parse(r[8]),
                        CheckFnc = int.Parse(r[9]), CheckFncParm = r[10], CmbDataFnc = int.Parse(r[11]),
                        ComboItem = r[12].Split(';').ToList(), TitleIDAry = r[13].Split(';').Select(int.Parse).ToList(),
                    };
                }

                foreach (var r in StandIn.ReadSection(path, "GCNC") ?? new List<string[]>())
                {
                    blocks[r[0]].GCNCInfAry.Add(new ChxBKEMfbGCNCInfo { RecNo = int.Parse(r[1]), DestBlkKind = r[2], DestChkNo = int.Parse(r[3]) });
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException || e is OverflowException)
            {
                errorCode = 1;
                blocks.Clear();
            }
            finally
            {
                File.Delete(path);
            }

            return blocks.Values.ToList();
        }

        public void Dispose()
        {
        }
    }
}
