using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.SysVFcsAttr
{
    /// <summary>
    /// FCS attributes of the system view.
    /// </summary>
    [ServiceContract]
    public interface IChxSysVFcsAttr
    {
        /// <summary>Gets the drawing count of an FCS and the error type.</summary>
        [OperationContract]
        GetFcsDrawingCoutResult GetFcsDrawingCout(string project, string fcs);
    }

    /// <summary>
    /// Result of GetFcsDrawingCout.
    /// </summary>
    [DataContract]
    public class GetFcsDrawingCoutResult
    {
        [DataMember]
        public FcsAttrErrorType ErrorType { get; set; }

        [DataMember]
        public int Number { get; set; }
    }

    /// <summary>
    /// Error type of the FCS attribute calls.
    /// </summary>
    [DataContract]
    public enum FcsAttrErrorType
    {
        [EnumMember]
        SUCCESS,

        [EnumMember]
        NO_OPEN_SYSALL_FILE,

        [EnumMember]
        FAILURE_LINK,

        [EnumMember]
        FAILURE_CENTUM,

        [EnumMember]
        FAILURE_OPEN,

        [EnumMember]
        UNKNOWN_ERROR,
    }
}
