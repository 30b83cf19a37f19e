using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKECAMSSpInstAlarm
{
    /// <summary>
    /// The CAMS special instrument information.
    /// </summary>
    [ServiceContract]
    public interface IChxCAMSSpecialInstInfoAccessor
    {
        /// <summary>
        /// Gets the alarm statuses of the special instruments.
        /// </summary>
        [OperationContract]
        List<SpecialInstStatusInfo> GetSpecialAlarmStatuses();
    }
}
