using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Service contract for reading constant types.
    /// </summary>
    [ServiceContract]
    public interface IChxConstantTypeAccessor
    {
        /// <summary>
        /// Reads the controller type constants (id, name) of the session's project.
        /// </summary>
        [OperationContract]
        Dictionary<long, string> ReadControllerTypeConstants(string sessionKey);
    }
}
