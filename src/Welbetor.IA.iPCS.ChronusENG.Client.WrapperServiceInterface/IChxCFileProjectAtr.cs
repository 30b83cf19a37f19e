using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The project attribute file.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IChxCFileProjectAtr
    {
        /// <summary>
        /// Determines whether the project's version is valid for this engineering.
        /// </summary>
        [OperationContract]
        bool IsVersionValid(string projectPath);
    }
}
