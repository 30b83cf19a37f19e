using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEFcsMatrixEpa
{
    /// <summary>
    /// Matrix table numbers of a station and its project.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEFcsMatrixEpa
    {
        /// <summary>Opens the matrix data of a station; 0 on success.</summary>
        [OperationContract]
        uint Initialize(string vpProjectName, string vpStationName);

        /// <summary>Gets a matrix's table numbers from the FCS data.</summary>
        [OperationContract]
        MatrixEpaInfoResult GetTableNumberByMatrixFromFCS(string maxtrixName);

        /// <summary>Gets a matrix's table numbers from the project data.</summary>
        [OperationContract]
        MatrixEpaInfoResult GetTableNumberByMatrixFromPJT(string maxtrixName);

        /// <summary>Closes the matrix data.</summary>
        [OperationContract]
        void UnInitialize();
    }

    /// <summary>
    /// Result of GetTableNumberByMatrixFrom{FCS,PJT}.
    /// </summary>
    [DataContract]
    public class MatrixEpaInfoResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public MatrixEpaInfo MatrixEpaInfo { get; set; }
    }

    /// <summary>
    /// Table numbers of a matrix.
    /// </summary>
    [DataContract]
    public class MatrixEpaInfo
    {
        [DataMember]
        public ushort BlkStsTbl { get; set; }

        [DataMember]
        public ushort StsChgTbl { get; set; }
    }
}
