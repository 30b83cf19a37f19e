/*
 * Data contract for one line of a UGS project. It holds a numeric ID and line type, plus a TCP
 * address string and a serial device string for each of Line1 and Line2.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// A line of a UGS project.
    /// </summary>
    [DataContract]
    public class ChxLine
    {
        [DataMember]
        public long ID { get; set; }

        [DataMember]
        public long LineType { get; set; }

        [DataMember]
        public string Line1TCPAddress { get; set; }

        [DataMember]
        public string Line2TCPAddress { get; set; }

        [DataMember]
        public string Line1SerialDevice { get; set; }

        [DataMember]
        public string Line2SerialDevice { get; set; }
    }
}
