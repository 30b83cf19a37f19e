using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Block lists parsed from source data.
    /// </summary>
    [ServiceContract]
    public interface IChxBlockInfoAccessor
    {
        /// <summary>
        /// Parses the source data into its blocks; null when it is malformed.
        /// </summary>
        [OperationContract]
        List<ChxBKEMfbBlockInfo> CreateBlockInfoList(string sourceData);
    }
}
