using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Service contract for reading the controllers of a line.
    /// </summary>
    [ServiceContract]
    public interface IChxLineAccessor
    {
        /// <summary>
        /// Reads the controllers of the line.
        /// </summary>
        [OperationContract]
        List<ChxController> ReadControllers(ChxLine line, string sessionKey);
    }
}
