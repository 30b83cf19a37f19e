using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The information of accessing the project database (change history).
    /// </summary>
    [DataContract]
    public class AccessInformation
    {
        /// <summary>Gets or sets the function type.</summary>
        [DataMember]
        public uint FunctionType { get; set; }

        /// <summary>Gets or sets the program ID.</summary>
        [DataMember]
        public uint ProgramId { get; set; }

        /// <summary>Gets or sets the program name.</summary>
        [DataMember]
        public string ProgramName { get; set; }

        /// <summary>Gets or sets the operation ID.</summary>
        [DataMember]
        public uint OperationId { get; set; }

        /// <summary>Gets or sets the operation target.</summary>
        [DataMember]
        public string OperationTarget { get; set; }

        /// <summary>Gets or sets the message flag.</summary>
        [DataMember]
        public uint MessageFlag { get; set; }

        /// <summary>Gets or sets the project name.</summary>
        [DataMember]
        public string ProjectName { get; set; }

        /// <summary>Gets or sets the station name.</summary>
        [DataMember]
        public string StationName { get; set; }

        /// <summary>Gets or sets the files accessed.</summary>
        [DataMember]
        public string[] FilePath { get; set; }
    }
}
