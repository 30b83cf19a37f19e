/*
 * Data contract for one plant hierarchy record: its name and number, its parent's number, a type,
 * and the int fields ObsOK, MsgOK, OpeOK, AckOK and SysOK.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis
{
    /// <summary>
    /// Plant hierarchy record.
    /// </summary>
    [DataContract]
    public class ChxOdtPlantClass
    {
        [DataMember]
        public string PlantName { get; set; }

        [DataMember]
        public int PlantNo { get; set; }

        /// <summary>
        /// ParentNo is a plain int, so the hierarchy travels as numbers rather than object
        /// references.
        /// </summary>
        [DataMember]
        public int ParentNo { get; set; }

        [DataMember]
        public int PlantType { get; set; }

        [DataMember]
        public int ObsOK { get; set; }

        [DataMember]
        public int MsgOK { get; set; }

        [DataMember]
        public int OpeOK { get; set; }

        [DataMember]
        public int AckOK { get; set; }

        [DataMember]
        public int SysOK { get; set; }
    }
}
