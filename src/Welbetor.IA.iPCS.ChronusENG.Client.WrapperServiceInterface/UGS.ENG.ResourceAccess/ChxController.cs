using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// A controller on a line of a UGS project.
    /// </summary>
    [DataContract]
    public class ChxController
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long ControllerType { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
