using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Service contract for opening, reading and closing a UGS project.
    /// </summary>
    [ServiceContract]
    public interface IChxProjectAccessor
    {
        /// <summary>
        /// Opens the project at the path; gives the session key, empty on failure.
        /// </summary>
        [OperationContract]
        string Open(string ussProjectTopPath, bool isReadOnly);

        /// <summary>
        /// Reads the lines of the session's project.
        /// </summary>
        [OperationContract]
        List<ChxLine> ReadLines(string sessionKey);

        /// <summary>
        /// Closes the session.
        /// </summary>
        [OperationContract]
        void Close(string sessionKey);
    }
}
