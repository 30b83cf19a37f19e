/*
 * Reads the special alarm statuses of instruments from the native CS wrapper and returns them as
 * service contract objects. A new wrapper is created and disposed on every call, so nothing is
 * kept between calls, and each native item becomes one SpecialInstStatusInfo in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKECAMSSpInstAlarm;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;

using CSWrapper = Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.BKECAMSSpInstAlarm
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCAMSSpecialInstInfoAccessorProxy : IChxCAMSSpecialInstInfoAccessor
    {
        public List<SpecialInstStatusInfo> GetSpecialAlarmStatuses()
        {
            var spList = new List<SpecialInstStatusInfo>();
            // Disposal happens only after the loop finishes, so the native results are fully
            // enumerated and copied before the wrapper is released.
            using (var function = new CSWrapper.CAMSSpecialInstInfoAccessor())
            {
                foreach (var item in function.GetSpecialAlarmStatuses())
                {
                    var concreteItem = new SpecialInstStatusInfo();
                    concreteItem.InstName = item.InstName;
                    concreteItem.IsPatternChecked = item.IsPatternChecked;
                    concreteItem.Statuses = item.Statuses;

                    spList.Add(concreteItem);
                }
            }

            return spList;
        }
    }
}
