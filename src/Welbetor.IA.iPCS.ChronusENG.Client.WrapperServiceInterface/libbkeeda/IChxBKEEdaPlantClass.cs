/*
 * Declares a WCF contract that, for a project name and a mode value, returns a plant list together
 * with a uint result code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda
{
    /// <summary>
    /// Reads the plant hierarchy of a project.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEEdaPlantClass
    {
        [OperationContract]
        CustomListResult CustomList(string project, uint mode);
    }

    /// <summary>
    /// Plant hierarchy list.
    /// </summary>
    [DataContract]
    public class CustomListResult
    {
        [DataMember]
        public uint Result { get; set; }

        /// <summary>
        /// No constructor sets this list, so a new instance holds null until it is assigned or
        /// filled by deserialization.
        /// </summary>
        [DataMember]
        public List<ChxOdtPlantClass> CustomPlantList { get; set; }
    }
}
