using System.Runtime.Serialization;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The result of a CAMS alarm import.
    /// </summary>
    [DataContract]
    public class CAMSAlarmsImportResult
    {
        /// <summary>Gets or sets a value indicating whether the import succeeded.</summary>
        [DataMember]
        public bool IsSuccessful { get; set; }

        /// <summary>Gets or sets the error message.</summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
