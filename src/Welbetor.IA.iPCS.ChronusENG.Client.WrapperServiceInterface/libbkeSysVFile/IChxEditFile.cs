using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libbkeSysVFile
{
    /// <summary>
    /// Drawing file editing.
    /// </summary>
    [ServiceContract]
    public interface IChxEditFile
    {
        /// <summary>Gets the comment of a drawing file; false when it can't be read.</summary>
        [OperationContract]
        bool GetDrawingComment(string vpProjectPath, out string drawingComment);
    }
}
