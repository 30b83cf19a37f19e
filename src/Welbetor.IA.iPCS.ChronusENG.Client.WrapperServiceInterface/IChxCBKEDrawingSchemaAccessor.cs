using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Instrument data of a drawing schema.
    /// </summary>
    [ServiceContract]
    public interface IChxCBKEDrawingSchemaAccessor
    {
        /// <summary>
        /// Sets the folder of the drawing schema.
        /// </summary>
        [OperationContract]
        void Initialize(string schemaFolderPath);

        /// <summary>
        /// Reads the instrument data of (id, subId) for an instrument.
        /// </summary>
        [OperationContract]
        ReadInstDataResult ReadInstData(string id, string subId, string inst);
    }
}
