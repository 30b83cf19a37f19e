using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libeng
{
    /// <summary>
    /// The FDA file access permission.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEFDAAccessPermission
    {
        /// <summary>
        /// Verifies that a file of a project (or station) can be accessed; 0 on success.
        /// </summary>
        [OperationContract]
        uint CheckAccessPermission(uint nFunctionType, ushort nProgID, uint nActionID, uint nMsgOut, string projectName, string stationName, string fileName);
    }
}
