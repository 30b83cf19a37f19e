using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// Typical files: written, read back and listed.
    /// </summary>
    [ServiceContract]
    public interface IChxBKETypicalFileAccessor
    {
        /// <summary>
        /// Reads the typical of a folder.
        /// </summary>
        [OperationContract]
        ReadTypFileResult ReadTypFile(string typFolderPath, string chWorkingCopyFolderPath);

        /// <summary>
        /// Lists the typicals of a folder.
        /// </summary>
        [OperationContract]
        ReadTYPSResult ReadTYPS(string typFolderPath);

        /// <summary>
        /// Writes the typical data to the typical file of a folder.
        /// </summary>
        [OperationContract]
        uint WriteTypFile(string typFolderPath, ChxBKETypicalData typicalData);
    }
}
