using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKECSEdaInst
{
    /// <summary>
    /// Instrument definitions of an FCS.
    /// </summary>
    [ServiceContract]
    public interface IChxBKECSEdaInstAccessor
    {
        /// <summary>Gets the data items of an instrument type.</summary>
        [OperationContract]
        DataItemInfoResult GetDataItems(string strProjectName, string strFcsName, string strInstType, bool isCENTUMMode);

        /// <summary>Gets the number of alarm statuses of an instrument type.</summary>
        [OperationContract]
        int GetAlarmStatusNumber(string strProjectName, string strFcsName, string strInstType);
    }

    /// <summary>
    /// Result of GetDataItems.
    /// </summary>
    [DataContract]
    public class DataItemInfoResult
    {
        /// <summary>
        /// Creates a result with an empty item list.
        /// </summary>
        public DataItemInfoResult()
        {
            this.DataItemList = new List<DataItemInfo>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<DataItemInfo> DataItemList { get; set; }
    }

    /// <summary>
    /// One data item of an instrument type.
    /// </summary>
    [DataContract]
    public class DataItemInfo
    {
        [DataMember]
        public string DataItemName { get; set; }

        [DataMember]
        public int DataType { get; set; }

        [DataMember]
        public int DataSize { get; set; }

        [DataMember]
        public int TableNo { get; set; }

        [DataMember]
        public int Array1 { get; set; }

        [DataMember]
        public int Array2 { get; set; }

        [DataMember]
        public int CheckMethods { get; set; }
    }
}
