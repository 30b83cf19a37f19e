using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSEQLibEpa
{
    /// <summary>
    /// Sequence library of a station.
    /// </summary>
    [ServiceContract]
    public interface IChxBKESeqLibEpa
    {
        /// <summary>Gets the sequence library entries of a kind.</summary>
        [OperationContract]
        SeqListResult ChxFCSSEQLibEpaGetSeqList(string projectName, string stationName, uint seqKind);
    }

    /// <summary>
    /// Result of ChxFCSSEQLibEpaGetSeqList.
    /// </summary>
    [DataContract]
    public class SeqListResult
    {
        [DataMember]
        public uint Result { get; set; }

        [DataMember]
        public List<ChxFCSSEQLibEpaSeqList> SeqList { get; set; }
    }

    /// <summary>
    /// One sequence library entry.
    /// </summary>
    [DataContract]
    public class ChxFCSSEQLibEpaSeqList
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
