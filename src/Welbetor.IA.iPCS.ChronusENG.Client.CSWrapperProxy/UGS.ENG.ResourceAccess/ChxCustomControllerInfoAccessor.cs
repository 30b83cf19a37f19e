/*
 * Loads all custom controller infos for a project path and copies each one's display name and
 * controller type into a new ChxCustomControllerInfo list. Every call builds a fresh accessor,
 * initializes it with the path, reads from it and uninitializes it, so no state is kept between
 * calls. Any exception is logged and the result becomes null. A null result therefore means
 * failure, while an empty list means nothing was found.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Provide java proxy the accessor for reading Custom controller info.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxCustomControllerInfoAccessor : IChxCustomControllerInfoAccessor
    {
        /// <summary>
        /// Read CustomControllerInfos from UGS
        /// </summary>
        /// <param name="path">The ustprj project path</param>
        /// <returns>List of controller info</returns>
        public List<ChxCustomControllerInfo> GetAllCustomControllerInfos(string path)
        {
            List<ChxCustomControllerInfo> outInfos = null;

            try
            {
                ICustomControllerInfoAccessor tempAccessor = new CustomControllerInfoAccessor();
                // Initialize must run before GetAllCustomControllerInfos reads anything for this
                // path.
                tempAccessor.Initialize(path);

                outInfos = new List<ChxCustomControllerInfo>();

                if (tempAccessor != null)
                {
                    var infos = tempAccessor.GetAllCustomControllerInfos();

                    // If the accessor returns a null collection, the caller gets the empty list
                    // created above rather than null.
                    if (infos != null)
                    {
                        foreach (var info in infos)
                        {
                            var outInfo = new ChxCustomControllerInfo();
                            outInfo.ControllerDisplayName = info.ControllerDisplayName;
                            outInfo.ControllerType = info.ControllerType;

                            outInfos.Add(outInfo);
                        }
                    }
                }

                tempAccessor.Uninitialize();
            }
            catch (Exception ex)
            {
                LoggingManager.Instance.LogMessage("Error when reading custom controller infos from UGS.", MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
                // Discards any partly filled list, so after an exception the caller sees null and
                // never a partial result.
                outInfos = null;
            }

            return outInfos;
        }
    }
}
