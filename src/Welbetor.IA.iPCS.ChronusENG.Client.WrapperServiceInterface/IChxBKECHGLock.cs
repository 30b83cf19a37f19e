using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The project lock.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IChxBKECHGLock
    {
        /// <summary>
        /// Locks the project for the station; lockedStation names the holder when it fails.
        /// </summary>
        [OperationContract]
        uint LockProject(string projectName, string stationName, uint backupMode, uint messageFlag, out string lockedStation);

        /// <summary>
        /// Unlocks the project.
        /// </summary>
        [OperationContract]
        uint Unlock(string projectName);
    }
}
