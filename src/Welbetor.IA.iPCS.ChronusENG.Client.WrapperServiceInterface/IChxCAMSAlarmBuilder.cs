using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface
{
    /// <summary>
    /// The CAMS alarm builder.
    /// </summary>
    [ServiceContract]
    public interface IChxCAMSAlarmBuilder
    {
        /// <summary>
        /// Imports the CAMS alarms of the csv files of a folder into a project.
        /// </summary>
        [OperationContract]
        CAMSAlarmsImportResult Import(string vpProjectName, string folder);
    }
}
