/*
 * Reads controller-type constants from UGS for a session key and returns them as a dictionary
 * keyed by long. The underlying accessor is created on the first call and kept for later calls.
 * Any exception is logged at Error level and turned into a null result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.Common;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Provide java proxy the accessor for reading constant type
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxConstantTypeAccessor : IChxConstantTypeAccessor
    {
        /// <summary>
        /// Created lazily by ReadControllerTypeConstants, so it stays null until the first call.
        /// </summary>
        private IConstantTypeAccessor constantTypeAccessor;

        /// <summary>
        /// Read Controller Type Constants from UGS
        /// </summary>
        /// <param name="sessionKey">sessionkey from UGS</param>
        /// <returns>Controller type constant dictionary</returns>
        public Dictionary<long, string> ReadControllerTypeConstants(string sessionKey)
        {
            try
            {
                if (this.constantTypeAccessor == null)
                {
                    this.constantTypeAccessor = new ConstantTypeAccessor();
                }

                // Returns straight from the try block, so the null return below is reached only
                // after a caught exception.
                return this.constantTypeAccessor.ReadConstants(ConstantType.ControllerType, sessionKey);
            }
            catch (Exception ex)
            {
                LoggingManager.Instance.LogMessage("Error when reading controller type constants from UGS.", MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
            }

            return null;
        }
    }
}
