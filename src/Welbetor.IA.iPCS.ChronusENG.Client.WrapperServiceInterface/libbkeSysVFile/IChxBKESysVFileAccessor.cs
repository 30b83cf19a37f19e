using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile
{
    /// <summary>
    /// System view file of an FCS.
    /// </summary>
    [ServiceContract]
    public interface IChxBKESysVFileAccessor
    {
        /// <summary>Gets the FCS Const3 properties of a station.</summary>
        [OperationContract]
        FCSConst3PropertyResult GetFCSConst3Property(string projectName, string stationName, uint openMode);
    }

    /// <summary>
    /// Result of GetFCSConst3Property.
    /// </summary>
    [DataContract]
    public class FCSConst3PropertyResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public ChxBKESVFcsConst3Property FcsConst3Property { get; set; }
    }

    /// <summary>
    /// FCS Const3 properties.
    /// </summary>
    [DataContract]
    public class ChxBKESVFcsConst3Property
    {
        [DataMember]
        public int BlockActFlag { get; set; }

        [DataMember]
        public int FcsExtOption { get; set; }

        [DataMember]
        public int SystemCabinetHKU { get; set; }

        [DataMember]
        public int CalAlarm { get; set; }

        [DataMember]
        public int CommandLine { get; set; }
    }
}
