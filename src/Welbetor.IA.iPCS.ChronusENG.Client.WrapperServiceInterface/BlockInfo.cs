/*
 * Data contracts that carry a block across the service boundary. ChxBKEMfbBlockInfo holds the
 * block's identity fields, a string-keyed map of detail items and a list of GCNC links. Each
 * detail item may carry a ChxCBKEColData column definition.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// A block: its detail items and GCNC links.
    /// </summary>
    [DataContract]
    public class ChxBKEMfbBlockInfo
    {
        [DataMember] public string BlockType { get; set; }
        [DataMember] public int ChkNo { get; set; }
        [DataMember] public string CsSrc { get; set; }
        [DataMember] public string Inst { get; set; }
        [DataMember] public string TagName { get; set; }
        /// <summary>
        /// There is no constructor, so DetailDataMap and GCNCInfAry stay null unless they are set
        /// or received.
        /// </summary>
        [DataMember] public Dictionary<string, ChxBKEMfbItemInf> DetailDataMap { get; set; }
        [DataMember] public List<ChxBKEMfbGCNCInfo> GCNCInfAry { get; set; }
    }

    /// <summary>
    /// A detail item of a block.
    /// </summary>
    [DataContract]
    public class ChxBKEMfbItemInf
    {
        [DataMember] public bool ChildFlg { get; set; }
        [DataMember] public string Data { get; set; }
        [DataMember] public bool DefaultEdit { get; set; }
        [DataMember] public string DispItem { get; set; }
        [DataMember] public int RecNo { get; set; }
        [DataMember] public ChxCBKEColData ColData { get; set; }
    }

    /// <summary>
    /// A GCNC link of a block.
    /// </summary>
    [DataContract]
    public class ChxBKEMfbGCNCInfo
    {
        [DataMember] public string DestBlkKind { get; set; }
        [DataMember] public int DestChkNo { get; set; }
        /// <summary>
        /// This RecNo is separate from ChxBKEMfbItemInf.RecNo, and nothing in these types links the
        /// two.
        /// </summary>
        [DataMember] public int RecNo { get; set; }
    }
}
