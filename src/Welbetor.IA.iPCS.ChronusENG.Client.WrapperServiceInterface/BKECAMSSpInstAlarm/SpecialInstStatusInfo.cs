using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKECAMSSpInstAlarm
{
    /// <summary>
    /// The alarm statuses of a special instrument.
    /// </summary>
    [DataContract]
    public class SpecialInstStatusInfo
    {
        /// <summary>Gets or sets the instrument name.</summary>
        [DataMember]
        public string InstName { get; set; }

        /// <summary>Gets or sets a value indicating whether the pattern is checked.</summary>
        [DataMember]
        public bool IsPatternChecked { get; set; }

        /// <summary>Gets or sets the alarm statuses.</summary>
        [DataMember]
        public List<string> Statuses { get; set; }
    }
}
