using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// A custom controller of a UGS project.
    /// </summary>
    [DataContract]
    public class ChxCustomControllerInfo
    {
        [DataMember]
        public string ControllerDisplayName { get; set; }

        [DataMember]
        public long ControllerType { get; set; }
    }
}
