using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeeda
{
    /// <summary>
    /// Reads the generation time of an FCS database.
    /// </summary>
    [ServiceContract]
    public interface IChxCBKEEdaFcsDatabase
    {
        [OperationContract(Name = "OpenStation")]
        uint Open(string vpProjectName, string fcsStationName);

        [OperationContract(Name = "OpenFile")]
        uint Open(string fcsDatabaseFilePath);

        [OperationContract]
        GenerationTimeResult GetGenerationTime();

        [OperationContract]
        void Close();
    }

    /// <summary>
    /// Generation time of an FCS database (UTC, since 1970).
    /// </summary>
    [DataContract]
    public class GenerationTimeResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public uint U32Sec { get; set; }

        [DataMember]
        public ushort U16MSec { get; set; }
    }
}
