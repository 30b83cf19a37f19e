using System;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libeng;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libeng
{
    /// <summary>
    /// Provide a proxy to check if current user has permission to access file
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEFDAAccessPermission : IChxBKEFDAAccessPermission
    {
        #region property support

        #region function support

        /// <summary>
        /// Verifies that a specified user can access a specified file.
        /// </summary>
        /// <param name="nFunctionType"> Function type (Only BKFDA_ACC_MODIFY is supported) </param>
        /// <param name="nProgID"> Program ID (Only BKFDA_APID_FDA is supported) </param>
        /// <param name="nActionID">  Action ID (Only BKFDA_ACCESS_ID_INITIAL_VALUE is supported) </param>
        /// <param name="nMsgOut"> Output fail messages reason (Only BKFDA_MSG_OUTPUT_NO is supported) </param>
        /// <param name="projectName"> Mandatory value. Please use project name, don't use full path</param>
        /// <param name="stationName"> Station name </param>
        /// <param name="fileName"> Mandatory value. File name that needs to check access permission </param>
        /// <returns> Detail error information, 0 on success </returns>
        public uint CheckAccessPermission(uint nFunctionType, ushort nProgID, uint nActionID, uint nMsgOut, string projectName, string stationName, string fileName)
        {
            // No try/catch here. Unlike the UGS accessors, exceptions from the wrapper propagate
            // to the caller.
            uint result = CSWrapper.libeng.ChxBKEFDAAccessPermission.CheckAccessPermission(nFunctionType, nProgID, nActionID, nMsgOut, projectName, stationName, fileName);

            // Only nonzero results are logged. The result is returned unchanged in every case.
            if (result != 0)
            {
                string param = string.Format(System.Globalization.CultureInfo.InvariantCulture, "nFunctionType: {0}, nProgID: {1}, nActionID:{2}, nMsgOut:{3}, projectName:{4}, stationName: {5}, fileName: {6}", nFunctionType, nProgID, nActionID, nMsgOut, projectName, stationName, fileName);
                // The source reads like "ChxBKEFDAAccessPermission.UInt32
                // CheckAccessPermission(UInt32, UInt16, ...)". A result of 5 is logged as "Error:
                // 0x00000005".
                string errorMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, this.GetType().Name + "." + System.Reflection.MethodBase.GetCurrentMethod().ToString(), "ChxBKEFDAAccessPermission.CheckAccessPermission", param, result);
                LoggingManager.Instance.LogMessage(errorMsg, MessageLevel.Error);
            }

            return result;
        }

        #endregion

        #endregion
    }
}
