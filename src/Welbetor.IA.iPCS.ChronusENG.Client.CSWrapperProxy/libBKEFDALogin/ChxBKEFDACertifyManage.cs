/*
 * Exposes the legacy engineer-certification and system-view logon checks as a WCF service by
 * forwarding each call to a new wrapper object from the CSWrapper library. Each method creates the
 * wrapper in a using block, so it is disposed after the call, and returns the wrapper's result
 * unchanged. When the wrapper reports failure, as a nonzero code or as false, the call's inputs
 * are formatted and written to the shared logging manager at error level before the method
 * returns.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.libBKEFDALogin;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin;
using System.Globalization;
using System.Reflection;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.libBKEFDALogin
{
    /// <summary>
    /// InstanceContextMode.Single makes WCF serve every call through one instance; the class has no
    /// fields, so calls share no state here.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxBKEFDACertifyManage : IChxBKEFDACertifyManage
    {
        public uint CertifyEngineer(uint nFunctionType, uint u32ProgramID, string pcszProgramName, uint u32Operation, string szProject, ref string strReason)
        {
            uint result;
            using (Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin.ChxBKEFDACertifyManage chxBKEFDACertifyManage = new Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin.ChxBKEFDACertifyManage())
            {
                // strReason is passed by ref, so whatever the wrapper writes to it reaches the
                // caller; it is left out of the logged message.
                result = chxBKEFDACertifyManage.CertifyEngineer(nFunctionType, u32ProgramID, pcszProgramName, u32Operation, szProject, ref strReason);
                if (result != 0)
                {
                    string message = string.Format(CultureInfo.InvariantCulture,"nFunctionType: {0}, u32ProgramID: {1}, pcszProgramName:{2}, u32Operation:{3}, szProject:{4}", nFunctionType, u32ProgramID, pcszProgramName, u32Operation, szProject);
                    // The format arguments are, in order, the caller (the class name joined to the
                    // reflected method signature), the wrapped call, the parameter text and the
                    // failing code.
                    string actionTakenMessage = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + '.' + MethodInfo.GetCurrentMethod().ToString(), "ChxBKEFDACertifyManage.CertifyEngineer", message, result);
                    LoggingManager.Instance.LogMessage(actionTakenMessage, MessageLevel.Error);
                }
            }

            return result;
        }

        public bool IsLogonSystemView(uint nFunctionType, uint u32ProgramID, string pcszProgramName, uint u32Operation)
        {
            bool result;
            using (Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin.ChxBKEFDACertifyManage chxBKEFDACertifyManage = new Welbetor.IA.iPCS.ChronusENG.CSWrapper.libBKEFDALogin.ChxBKEFDACertifyManage())
            {
                result = chxBKEFDACertifyManage.IsLogonSystemView(nFunctionType, u32ProgramID, pcszProgramName, u32Operation);
                // Only false counts as a failure; a true result is returned without logging.
                if (!result)
                {
                    string message = string.Format(CultureInfo.InvariantCulture, "nFunctionType: {0}, u32ProgramID: {1}, pcszProgramName:{2}, u32Operation:{3}", nFunctionType, u32ProgramID, pcszProgramName, u32Operation);
                    string actionTakenMessage = string.Format(CultureInfo.InvariantCulture, LoggingManager.FailLegacyWrapperWithParam, GetType().Name + '.' + MethodInfo.GetCurrentMethod().ToString(), "ChxBKEFDACertifyManage.IsLogonSystemView", message, result);
                    LoggingManager.Instance.LogMessage(actionTakenMessage, MessageLevel.Error);
                }
            }

            return result;
        }
    }
}
