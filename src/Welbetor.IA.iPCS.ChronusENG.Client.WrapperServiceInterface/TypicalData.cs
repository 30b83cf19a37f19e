/*
 * Data contracts for a typical. ChxBKETypicalData holds names, a serial number, an update flag and
 * a list of function blocks. Each ChxBKEFuncInfo holds block identity fields and a list of
 * ChxBKEFuncData entries, and each entry carries check, combo, display, input and typical values.
 * ReadTypFileResult returns a uint result code with a full typical. ReadTYPSResult returns the
 * code with a single Typs string. Locally built instances start every list empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// A typical: its function infos.
    /// </summary>
    [DataContract]
    public class ChxBKETypicalData
    {
        /// <summary>
        /// The data contract serializer does not run constructors, so a received typical can still
        /// carry a null FuncInfoAry.
        /// </summary>
        public ChxBKETypicalData()
        {
            this.FuncInfoAry = new List<ChxBKEFuncInfo>();
        }

        [DataMember] public string DrwTYPI { get; set; }
        /// <summary>
        /// NeedUpdate is only carried as a flag, and nothing in these types sets or reads it.
        /// </summary>
        [DataMember] public bool NeedUpdate { get; set; }
        [DataMember] public int SerialNo { get; set; }
        [DataMember] public string TypName { get; set; }
        [DataMember] public string TypObjName { get; set; }
        [DataMember] public List<ChxBKEFuncInfo> FuncInfoAry { get; set; }
    }

    /// <summary>
    /// A function block of a typical: its tag and function data.
    /// </summary>
    [DataContract]
    public class ChxBKEFuncInfo
    {
        public ChxBKEFuncInfo()
        {
            this.FuncDataAry = new List<ChxBKEFuncData>();
        }

        [DataMember] public string BlockKind { get; set; }
        [DataMember] public int ChkNo { get; set; }
        [DataMember] public string CsSrc { get; set; }
        [DataMember] public bool DtlEdit { get; set; }
        [DataMember] public string Inst { get; set; }
        [DataMember] public string TagName { get; set; }
        [DataMember] public List<ChxBKEFuncData> FuncDataAry { get; set; }
    }

    /// <summary>
    /// One data item of a function block.
    /// </summary>
    [DataContract]
    public class ChxBKEFuncData
    {
        public ChxBKEFuncData()
        {
            this.CmbDataArray = new List<string>();
        }

        /// <summary>
        /// Several fields mirror ChxCBKEColData and ChxBKEMfbItemInf, but the types are unrelated,
        /// so any copy between them must go field by field.
        /// </summary>
        [DataMember] public bool ChildFlg { get; set; }
        [DataMember] public int ChkFuncNo { get; set; }
        [DataMember] public string ChkFuncParam { get; set; }
        /// <summary>
        /// Combo choices are strings, and the int CombFuncNo travels beside them independently.
        /// </summary>
        [DataMember] public List<string> CmbDataArray { get; set; }
        [DataMember] public int CombFuncNo { get; set; }
        [DataMember] public int DataIndex { get; set; }
        [DataMember] public int DispNo { get; set; }
        [DataMember] public bool EditChkFlg { get; set; }
        [DataMember] public string Id { get; set; }
        [DataMember] public int InputType { get; set; }
        [DataMember] public string Max { get; set; }
        [DataMember] public int MaxLen { get; set; }
        [DataMember] public string Min { get; set; }
        [DataMember] public string ReplaceStr { get; set; }
        /// <summary>
        /// SaveInputType and InputType are two separate ints, and nothing here keeps them equal.
        /// </summary>
        [DataMember] public int SaveInputType { get; set; }
        [DataMember] public int SubDispNo { get; set; }
        [DataMember] public string SubId { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string TypComment { get; set; }
        [DataMember] public string TypicalData { get; set; }
        [DataMember] public string TypObjectData { get; set; }
    }

    /// <summary>
    /// Result of ReadTypFile.
    /// </summary>
    [DataContract]
    public class ReadTypFileResult
    {
        [DataMember] public uint Result { get; set; }
        [DataMember] public ChxBKETypicalData TypicalData { get; set; }
    }

    /// <summary>
    /// Result of ReadTYPS.
    /// </summary>
    [DataContract]
    public class ReadTYPSResult
    {
        [DataMember] public uint Result { get; set; }
        /// <summary>
        /// Typs comes back as one string, and the contract imposes no structure on it.
        /// </summary>
        [DataMember] public string Typs { get; set; }
    }
}
