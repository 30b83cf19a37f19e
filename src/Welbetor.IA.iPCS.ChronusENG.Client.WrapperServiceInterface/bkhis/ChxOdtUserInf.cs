/*
 * Data contract for one operator user. It holds login name, initials, logout time and mode, user
 * and group numbers, byte status fields, a password string, and the byte arrays AccessID and
 * Aux3E.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.bkhis
{
    /// <summary>
    /// Operator user information.
    /// </summary>
    [DataContract]
    public class ChxOdtUserInf
    {
        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public string Initials { get; set; }

        [DataMember]
        public uint LogoutTime { get; set; }

        /// <summary>
        /// The contract fixes no length for AccessID or Aux3E, so their sizes are whatever the
        /// sender supplies.
        /// </summary>
        [DataMember]
        public byte[] AccessID { get; set; }

        [DataMember]
        public string UserOutPasswd { get; set; }

        [DataMember]
        public byte LogoutMode { get; set; }

        [DataMember]
        public ushort UserNo { get; set; }

        [DataMember]
        public ushort UserGrpNo { get; set; }

        [DataMember]
        public byte UserOK { get; set; }

        [DataMember]
        public byte ResetPassword { get; set; }

        [DataMember]
        public byte[] Aux3E { get; set; }
    }
}
