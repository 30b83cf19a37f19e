// Stand-in for CENTUM VP: the typical data of the typical files (kept with XmlSerializer in Typ.rge).
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.ChronusENG.CSWrapper
{
    /// <summary>
    /// A typical: its function infos.
    /// </summary>
    public class ChxBKETypicalData
    {
        public string DrwTYPI { get; set; }
        public bool NeedUpdate { get; set; }
        public int SerialNo { get; set; }
        public string TypName { get; set; }
        public string TypObjName { get; set; }
        public List<ChxBKEFuncInfo> FuncInfoAry { get; set; } = new List<ChxBKEFuncInfo>();
    }

    /// <summary>
    /// A function block of a typical.
    /// </summary>
    public class ChxBKEFuncInfo
    {
        public string BlockKind { get; set; }
        public int ChkNo { get; set; }
        public string CsSrc { get; set; }
        public bool DtlEdit { get; set; }
        public string Inst { get; set; }
        public string TagName { get; set; }
        public List<ChxBKEFuncData> FuncDataAry { get; set; } = new List<ChxBKEFuncData>();
    }

    /// <summary>
    /// One data item of a function block.
    /// </summary>
    public class ChxBKEFuncData
    {
        public bool ChildFlg { get; set; }
        public int ChkFuncNo { get; set; }
        public string ChkFuncParam { get; set; }
        public List<string> CmbDataArray { get; set; } = new List<string>();
        public int CombFuncNo { get; set; }
        public int DataIndex { get; set; }
        public int DispNo { get; set; }
        public bool EditChkFlg { get; set; }
        public string Id { get; set; }
        public int InputType { get; set; }
        public string Max { get; set; }
        public int MaxLen { get; set; }
        public string Min { get; set; }
        public string ReplaceStr { get; set; }
        public int SaveInputType { get; set; }
        public int SubDispNo { get; set; }
        public string SubId { get; set; }
        public string Title { get; set; }
        public string TypComment { get; set; }
        public string TypicalData { get; set; }
        public string TypObjectData { get; set; }
    }
}
