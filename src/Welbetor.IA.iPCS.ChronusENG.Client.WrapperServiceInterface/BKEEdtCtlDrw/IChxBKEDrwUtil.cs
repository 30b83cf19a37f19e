using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw
{
    /// <summary>
    /// Drawing utilities of a station.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEDrwUtil
    {
        /// <summary>Gets the names of the instrument drawings to assign.</summary>
        [OperationContract]
        List<string> GetInstrumentList(string vpProjectName, string vpStationName);
    }
}
