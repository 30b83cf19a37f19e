using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeEdtEpa
{
    /// <summary>
    /// FBR database of a station: its devices and their block IDs.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEEdtEpaFBRDBCtrl
    {
        /// <summary>Gets the device tags of the station.</summary>
        [OperationContract]
        GetDeviceListResult GetDeviceList(string projectName, string stationName);

        /// <summary>Gets the block IDs of a device.</summary>
        [OperationContract]
        GetBlockIDListResult GetBlockIDList(string projectName, string stationName, string deviceTagName);
    }

    /// <summary>
    /// Result of GetDeviceList.
    /// </summary>
    [DataContract]
    public class GetDeviceListResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<string> DeviceList { get; set; }

        [DataMember]
        public bool Newest { get; set; }
    }

    /// <summary>
    /// Result of GetBlockIDList.
    /// </summary>
    [DataContract]
    public class GetBlockIDListResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<string> BlockIDList { get; set; }

        [DataMember]
        public bool Newest { get; set; }
    }
}
