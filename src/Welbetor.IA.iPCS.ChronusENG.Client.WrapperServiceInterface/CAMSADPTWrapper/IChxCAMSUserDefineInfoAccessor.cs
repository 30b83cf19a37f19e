/*
 * Service contract with one operation, which returns a project's alarm group names with a uint
 * result code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.CAMSADPTWrapper
{
    /// <summary>
    /// Reads CAMS user define information.
    /// </summary>
    [ServiceContract]
    public interface IChxCAMSUserDefineInfoAccessor
    {
        [OperationContract]
        AlarmGroupNamesResult GetAlarmGroupNames(string vpProjectName);
    }

    /// <summary>
    /// Alarm group names.
    /// </summary>
    [DataContract]
    public class AlarmGroupNamesResult
    {
        /// <summary>
        /// The data contract serializer skips constructors, so a received result can still hold a
        /// null list.
        /// </summary>
        public AlarmGroupNamesResult()
        {
            AlarmGroupNames = new List<string>();
        }

        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<string> AlarmGroupNames { get; set; }
    }
}
