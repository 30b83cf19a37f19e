using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Service contract for reading custom controller infos.
    /// </summary>
    [ServiceContract]
    public interface IChxCustomControllerInfoAccessor
    {
        /// <summary>
        /// Reads all custom controller infos of the project at the path.
        /// </summary>
        [OperationContract]
        List<ChxCustomControllerInfo> GetAllCustomControllerInfos(string path);
    }
}
