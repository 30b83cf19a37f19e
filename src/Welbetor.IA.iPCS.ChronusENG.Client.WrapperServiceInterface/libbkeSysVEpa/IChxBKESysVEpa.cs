using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVEpa
{
    /// <summary>
    /// Matrices of a station.
    /// </summary>
    [ServiceContract]
    public interface IChxBKESysVEpa
    {
        /// <summary>Gets the matrix names of the station.</summary>
        [OperationContract]
        GetMatrixListResult ChxSysVGetMatrixList(string project, string stnName);
    }

    /// <summary>
    /// Result of ChxSysVGetMatrixList.
    /// </summary>
    [DataContract]
    public class GetMatrixListResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<string> MatrixName { get; set; }
    }
}
