using System.Collections.Generic;
using System.ServiceModel;

namespace Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.BKEEdtCtlDrw
{
    /// <summary>
    /// Drawing assignment to an FCS and EDF making.
    /// </summary>
    [ServiceContract]
    public interface IChxBKEEdtCtlDrwAccessor
    {
        /// <summary>
        /// Assigns the drawings of the detail list.
        /// </summary>
        [OperationContract]
        AssignDetail ManaualAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> detailList);

        /// <summary>
        /// Assigns the drawings with their applications.
        /// </summary>
        [OperationContract]
        AssignDetail AutoAssign(string strPjtName, string strPjtGuid, string strFcsName, string strChxPath, List<string> drawingList, List<string> appGuidList);

        /// <summary>
        /// Gets the drawing and application of the last failed manual assignment.
        /// </summary>
        [OperationContract]
        AssignResult GetAssignResult();

        /// <summary>
        /// Makes the EDF file of a module file.
        /// </summary>
        [OperationContract]
        bool MakeEdfFile(string strModuleFilePath, string strOutputFolder, string strModuleName, string strWorkPath);

        /// <summary>
        /// Gets the error of the last call.
        /// </summary>
        [OperationContract]
        string GetLastError();
    }
}
