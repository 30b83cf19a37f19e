using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The callback of IChxBKECHGHISTSVRAccess.CheckInFileAsync.
    /// </summary>
    public interface IChxBKECHGHISTSVRAccessCallback
    {
        /// <summary>
        /// Tells the result of the check-in.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void CheckInCompleted(uint result);
    }
}
