/*
 * Data contracts for the instrument data of a drawing schema entry, returned with a uint result
 * code. The instrument data holds instrument names, column definitions and limit data. The limit
 * data lists limit items, and each item names the IDs it applies to plus a setting string. Locally
 * built instances start every list empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Result of ReadInstData.
    /// </summary>
    [DataContract]
    public class ReadInstDataResult
    {
        [DataMember] public uint Result { get; set; }
        [DataMember] public ChxCBKEInstData InstData { get; set; }
    }

    /// <summary>
    /// Instrument data of a drawing schema entry.
    /// </summary>
    [DataContract]
    public class ChxCBKEInstData
    {
        /// <summary>
        /// LimitData is left null. Received instances keep whatever the message holds, because the
        /// serializer does not run this constructor.
        /// </summary>
        public ChxCBKEInstData()
        {
            this.InstAry = new List<string>();
            this.ColDataPtrAry = new List<ChxCBKEColData>();
        }

        [DataMember] public string DefaultInf { get; set; }
        [DataMember] public List<string> InstAry { get; set; }
        [DataMember] public List<ChxCBKEColData> ColDataPtrAry { get; set; }
        [DataMember] public ChxCBKELimitData LimitData { get; set; }
    }

    /// <summary>
    /// Column data of an item.
    /// </summary>
    [DataContract]
    public class ChxCBKEColData
    {
        public ChxCBKEColData()
        {
            this.ComboItem = new List<string>();
            this.TitleIDAry = new List<int>();
        }

        /// <summary>
        /// CheckFnc and CheckFncParam travel as an int and an unparsed string, so the contract
        /// imposes no rule on how they match.
        /// </summary>
        [DataMember] public int CheckFnc { get; set; }
        [DataMember] public string CheckFncParam { get; set; }
        [DataMember] public int CmbDataFnc { get; set; }
        [DataMember] public List<string> ComboItem { get; set; }
        [DataMember] public string DataID { get; set; }
        [DataMember] public int DataIndex { get; set; }
        /// <summary>
        /// Max and Min are strings, so any numeric bounds are carried as text and must be parsed by
        /// whoever reads them.
        /// </summary>
        [DataMember] public string Max { get; set; }
        [DataMember] public int MaxLen { get; set; }
        [DataMember] public string Min { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public List<int> TitleIDAry { get; set; }
        [DataMember] public int Type { get; set; }
    }

    /// <summary>
    /// Limit data of an instrument.
    /// </summary>
    [DataContract]
    public class ChxCBKELimitData
    {
        public ChxCBKELimitData()
        {
            this.IDArray = new List<string>();
            this.LimitItemPtrAry = new List<ChxCBKELimitItem>();
        }

        /// <summary>
        /// This IDArray belongs to the limit data as a whole. Each ChxCBKELimitItem keeps its own
        /// separate IDArray.
        /// </summary>
        [DataMember] public List<string> IDArray { get; set; }
        [DataMember] public List<ChxCBKELimitItem> LimitItemPtrAry { get; set; }
    }

    /// <summary>
    /// One limit item: the IDs it limits and its setting.
    /// </summary>
    [DataContract]
    public class ChxCBKELimitItem
    {
        public ChxCBKELimitItem()
        {
            this.IDArray = new List<string>();
        }

        [DataMember] public List<string> IDArray { get; set; }
        [DataMember] public string SetParam { get; set; }
    }
}
