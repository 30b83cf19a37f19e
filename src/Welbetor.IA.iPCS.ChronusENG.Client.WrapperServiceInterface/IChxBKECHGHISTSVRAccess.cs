using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The change history server access: permission, check-in, log records.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IChxBKECHGHISTSVRAccessCallback))]
    public interface IChxBKECHGHISTSVRAccess
    {
        /// <summary>
        /// Checks the access permission of the files; errorObject holds the failing files' codes.
        /// </summary>
        [OperationContract]
        uint CheckAccessPermission(AccessInformation accessInfo, out uint[] errorObject);

        /// <summary>
        /// Checks in the files; the result comes back through CheckInCompleted.
        /// </summary>
        [OperationContract]
        void CheckInFileAsync(AccessInformation accessInfo);

        /// <summary>
        /// Records the log of the files.
        /// </summary>
        [OperationContract]
        uint RecordLog(AccessInformation accessInfo);

        /// <summary>
        /// Creates the check-in fail file of a project.
        /// </summary>
        [OperationContract]
        uint CreateCheckInFailFile(string projectName);

        /// <summary>
        /// Deletes the check-in fail file of a project.
        /// </summary>
        [OperationContract]
        uint DeleteCheckInFailFile(string projectName);

        /// <summary>
        /// Determines whether the check-in fail file of a project exists.
        /// </summary>
        [OperationContract]
        bool IsExistCheckInFailFile(string projectName);

        /// <summary>
        /// Disconnects the server.
        /// </summary>
        [OperationContract]
        void DisconnectSvr();

        /// <summary>
        /// Unregisters the project accessor of a project.
        /// </summary>
        [OperationContract]
        void UnregisterProjectAccessor(string projectName);
    }
}
