using System;
using System.ServiceModel;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.SysVFcsAttr;
using CSWrapper = Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.SysVFcsAttr
{
    /// <summary>
    /// Proxy of ChxSysVFcsAttr to transform Error Type enum.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxSysVFcsAttrProxy : IChxSysVFcsAttr, IDisposable
    {
        /// <summary>
        /// Real CSWrapper accessor
        /// </summary>
        private CSWrapper.ChxSysVFcsAttr accessor = new CSWrapper.ChxSysVFcsAttr();

        /// <summary>
        /// Get Drawing count from Sys1 and Sys2
        /// </summary>
        /// <param name="project">Project Top Folder Path</param>
        /// <param name="fcs">FCS Folder Path</param>
        /// <returns>Error type and count</returns>
        public GetFcsDrawingCoutResult GetFcsDrawingCout(string project, string fcs)
        {
            // Number stays 0 unless the wrapper call returns normally.
            GetFcsDrawingCoutResult result = new GetFcsDrawingCoutResult();
            int number = 0;

            try
            {
                // Each wrapper error type maps to the interface value of the same name. Any
                // wrapper value not listed here reaches the caller as UNKNOWN_ERROR, so new
                // wrapper values must be added to pass through.
                switch (this.accessor.GetFcsDrawingCout(project, fcs, out number))
                {
                    case CSWrapper.FcsAttrErrorType.NO_OPEN_SYSALL_FILE:
                        result.ErrorType = FcsAttrErrorType.NO_OPEN_SYSALL_FILE;
                        break;
                    case CSWrapper.FcsAttrErrorType.FAILURE_LINK:
                        result.ErrorType = FcsAttrErrorType.FAILURE_LINK;
                        break;
                    case CSWrapper.FcsAttrErrorType.FAILURE_CENTUM:
                        result.ErrorType = FcsAttrErrorType.FAILURE_CENTUM;
                        break;
                    case CSWrapper.FcsAttrErrorType.FAILURE_OPEN:
                        result.ErrorType = FcsAttrErrorType.FAILURE_OPEN;
                        break;
                    case CSWrapper.FcsAttrErrorType.SUCCESS:
                        result.ErrorType = FcsAttrErrorType.SUCCESS;
                        break;
                    default:
                        result.ErrorType = FcsAttrErrorType.UNKNOWN_ERROR;
                        break;
                }

                // The count is copied whatever ErrorType is, including on failure codes.
                result.Number = number;
            }
            catch (Exception e)
            {
                // A wrapper exception does not reach the caller. It is logged and reported as
                // UNKNOWN_ERROR, but an exception thrown by the logging itself still propagates.
                LoggingManager.Instance.LogMessage(string.Format("GetFcsDrawingCout has encountered an exception."), MessageLevel.Error);
                LoggingManager.Instance.LogMessage(e.ToString(), MessageLevel.Error);
                result.ErrorType = FcsAttrErrorType.UNKNOWN_ERROR;
            }

            return result;
        }

        #region IDisposable Support
        /// <summary>
        /// Dispose the accessor in case of the service closed
        /// </summary>
        /// <param name="disposing">True if dispose the accessor else false</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.accessor != null)
            {
                // The wrapper accessor is only dropped, not disposed. A later GetFcsDrawingCout
                // call then fails inside the try and returns UNKNOWN_ERROR.
                this.accessor = null;
            }
        }

        /// <summary>
        /// Dispose the accessor in case of the service closed
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
