using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libBKEFDALogin
{
    /// <summary>
    /// The engineer certification.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEFDACertifyManage
    {
        /// <summary>
        /// Certifies the engineer for an operation on a project; 0 on success, else the code and the reason.
        /// </summary>
        [OperationContract]
        uint CertifyEngineer(uint nFunctionType, uint u32ProgramID, string pcszProgramName, uint u32Operation, string szProject, ref string strReason);

        /// <summary>
        /// Determines whether the engineer is logged on to the system view.
        /// </summary>
        [OperationContract]
        bool IsLogonSystemView(uint nFunctionType, uint u32ProgramID, string pcszProgramName, uint u32Operation);
    }
}
