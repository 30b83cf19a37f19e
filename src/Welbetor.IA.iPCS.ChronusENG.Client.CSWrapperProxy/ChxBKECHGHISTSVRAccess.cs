/*
 * Exposes ProjectDB access-permission checks, log recording, file check-in and check-in-fail-file
 * handling as a per-session WCF service. Each call is forwarded to the static
 * CSWrapper.ChxBKECHGHISTSVRAccess methods. Every method that takes AccessInformation validates it
 * first and then picks the single-path or array overload of the wrapper by the number of entries
 * in FilePath. CheckInFileAsync hands the check-in to a thread-pool worker, CheckinCallback, which
 * reports the result code through the WCF callback channel. It then blocks until the worker
 * signals _exceptionEvent and rethrows any exception stored in _checkInException.
 * ConcurrencyMode.Single keeps one request per session at a time, so these two fields serve one
 * check-in at a time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface;
using Welbetor.IA.iPCS.ChronusENG.CSWrapper;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy
{
    /// <summary>
    /// The Chronus side CHGHSTSVR Access which communicates with the CHGHSTSVR to do backup actions.
    /// </summary>
    [ServiceBehavior(
InstanceContextMode = InstanceContextMode.PerSession,
ConcurrencyMode = ConcurrencyMode.Single)]
    public class ChxBKECHGHISTSVRAccess : IChxBKECHGHISTSVRAccess, IDisposable
    {
        /// <summary>
        /// Exception caught when CheckInFileAsync is called.
        /// </summary>
        private Exception _checkInException;

        /// <summary>
        /// AutoResentEvent which is use to control the asynchronize calling of CheckInFileAsync. 
        /// </summary>
        private AutoResetEvent _exceptionEvent;

        /// <summary>
        /// Checks the access permission by the specified information of access.
        /// Check the access permission based on the contents of access information.
        /// </summary>
        /// <param name="accessInfo">The information of accessing ProjectDB.</param>
        /// <param name="errorObject">When error occurs check-in all files and return error occurs files.</param>
        /// <returns>The result of checking access permission.</returns>
        public uint CheckAccessPermission(AccessInformation accessInfo, out uint[] errorObject)
        {
            // A null accessInfo is rejected before anything reaches the wrapper.
            if (accessInfo == null)
            {
                throw new ArgumentNullException("accessInfo");
            }

            // An empty FilePath array is treated like a null one and raises ArgumentNullException,
            // so the branches below can rely on at least one path.
            if (accessInfo.FilePath == null || accessInfo.FilePath.Length == 0)
            {
                throw new ArgumentNullException("accessinfo.FilePath");
            }

            // One path goes to the single-file overload, which has no error-object output; more
            // than one goes to the array overload, which fills errorObject itself.
            if (accessInfo.FilePath.Length == 1)
            {
                uint result = CSWrapper.ChxBKECHGHISTSVRAccess.CheckAccessPermission(
                    accessInfo.FunctionType,
                    accessInfo.ProgramId,
                    accessInfo.OperationId,
                    accessInfo.MessageFlag,
                    accessInfo.ProjectName,
                    accessInfo.StationName,
                    accessInfo.FilePath[0]
                );
                // For one path errorObject is built here: any nonzero result gives a one-element
                // array holding 0, otherwise null. For example, result 5 returns 5 with
                // errorObject {0}, and result 0 returns 0 with errorObject null.
                errorObject = result > 0 ? new uint[1] : null;
                return result;
            }
            else
            {
                return CSWrapper.ChxBKECHGHISTSVRAccess.CheckAccessPermission(
                    accessInfo.FunctionType,
                    accessInfo.ProgramId,
                    accessInfo.OperationId,
                    accessInfo.MessageFlag,
                    accessInfo.ProjectName,
                    accessInfo.StationName,
                    accessInfo.FilePath,
                    out errorObject
                );
            }
        }

        /// <summary>
        /// Checks in the file asynchronously.
        /// </summary>
        /// <param name="accessInfo">The information of accessing ProjectDB.</param>
        public void CheckInFileAsync(AccessInformation accessInfo)
        {
            // This is the same validation as in CheckAccessPermission; CheckinCallback depends on
            // it because it reads FilePath.Length without checking.
            if (accessInfo == null)
            {
                throw new ArgumentNullException("accessInfo");
            }

            if (accessInfo.FilePath == null || accessInfo.FilePath.Length == 0)
            {
                throw new ArgumentNullException("accessinfo.FilePath");
            }

            // Both fields are reset per call, so an exception from an earlier check-in cannot
            // surface in this one and the worker gets a fresh, unsignalled event to Set.
            _checkInException = null;
            _exceptionEvent = new AutoResetEvent(false);
            try
            {
                // The callback channel is read here on the request thread and passed to the worker
                // in the tuple, because OperationContext.Current belongs to the running operation
                // and is not available on the thread-pool thread.
                var callback = OperationContext.Current.GetCallbackChannel<IChxBKECHGHISTSVRAccessCallback>();
                var args = Tuple.Create(accessInfo, callback);
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    this.CheckinCallback(args);
                });
                // This blocks until CheckinCallback reaches its finally block, so the call returns
                // only after the check-in and the CheckInCompleted callback have completed or
                // failed.
                _exceptionEvent.WaitOne();

                // A stored exception is logged, the server connection for accessInfo.ProgramName
                // is dropped, and the same exception object is rethrown to the WCF caller.
                if (_checkInException != null)
                {
                    LoggingManager.Instance.LogMessage(_checkInException.ToString(), MessageLevel.Error);
                    CSWrapper.ChxBKECHGHISTSVRAccess.DisconnectSvr(accessInfo.ProgramName);
                    throw _checkInException;
                }
            }
            finally
            {
                // The event is disposed after every call, success or failure; by this point the
                // worker has already called Set, since WaitOne has returned.
                if (_exceptionEvent != null)
                {
                    _exceptionEvent.Dispose();
                    _exceptionEvent = null;
                }
            }
        }

        /// <summary>
        /// Records the log.
        /// </summary>
        /// <param name="accessInfo">The information of accessing ProjectDB.</param>
        /// <returns>The result of recording the log.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The ChxBKECHGHistLog is create by CSWrapper and used by C++/CLI that will be disposed in C++/CLI.")]
        public uint RecordLog(AccessInformation accessInfo)
        {
            if (accessInfo == null)
            {
                throw new ArgumentNullException("accessInfo");
            }

            if (accessInfo.FilePath == null || accessInfo.FilePath.Length == 0)
            {
                throw new ArgumentNullException("accessinfo.FilePath");
            }

            // SetData fills the history-log handle from the access information; a nonzero SetData
            // result skips the wrapper call and is returned as is.
            using (var logHandle = new ChxBKECHGHistLog())
            {
                var result = logHandle.SetData(accessInfo.OperationId, accessInfo.ProgramId, accessInfo.ProgramName, accessInfo.OperationTarget);
                if (result == 0)
                {
                    // As in CheckAccessPermission, one path uses the single-file overload and
                    // several paths use the array overload; both receive the same log handle.
                    if (accessInfo.FilePath.Length == 1)
                    {
                        result = CSWrapper.ChxBKECHGHISTSVRAccess.RecordLog(
                            accessInfo.FunctionType,
                            accessInfo.ProjectName,
                            accessInfo.StationName,
                            accessInfo.MessageFlag,
                            accessInfo.FilePath[0],
                            logHandle
                        );
                    }
                    else
                    {
                        result = CSWrapper.ChxBKECHGHISTSVRAccess.RecordLog(
                            accessInfo.FunctionType,
                            accessInfo.ProjectName,
                            accessInfo.StationName,
                            accessInfo.MessageFlag,
                            accessInfo.FilePath,
                            logHandle
                        );
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Creates the check in fail file.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>The result of CheckInFail file creation.</returns>
        public uint CreateCheckInFailFile(string projectName)
        {
            // The wrapper's result code is passed back unchanged.
            return CSWrapper.ChxBKECHGHISTSVRAccess.CreateCheckInFailFile(projectName);
        }

        /// <summary>
        /// Deletes the check in fail file.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>The result of CheckInFail file deletion.</returns>
        public uint DeleteCheckInFailFile(string projectName)
        {
            return CSWrapper.ChxBKECHGHISTSVRAccess.DeleteCheckInFailFile(projectName);
        }

        /// <summary>
        /// Determines whether CheckInFail file exist.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>true if exist, false if not.</returns>
        public bool IsExistCheckInFailFile(string projectName)
        {
            return CSWrapper.ChxBKECHGHISTSVRAccess.IsExistCheckInFailFile(projectName);
        }

        /// <summary>
        /// Disconnect the service.
        /// </summary>
        public void DisconnectSvr()
        {
            // This uses the parameterless DisconnectSvr overload, unlike UnregisterProjectAccessor
            // and the check-in failure path, which pass a name.
            CSWrapper.ChxBKECHGHISTSVRAccess.DisconnectSvr();
        }

        /// <summary>
        /// Unregister the project manager.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        public void UnregisterProjectAccessor(string projectName)
        {
            // Unregistering is done through the DisconnectSvr overload that takes a name, here the
            // project name.
            CSWrapper.ChxBKECHGHISTSVRAccess.DisconnectSvr(projectName);
        }

        /// <summary>
        /// Disposes the resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does work: the one owned resource is the AutoResetEvent,
            // which is non-null here only if disposal happens while a check-in is in progress.
            if (disposing)
            {
                if (_exceptionEvent != null)
                {
                    _exceptionEvent.Dispose();
                    _exceptionEvent = null;
                }
            }
        }

        /// <summary>
        /// Checkins the callback.
        /// </summary>
        /// <param name="args">The arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception caught to make sure that it will not break other calling.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The ChxBKECHGHistLog is create by CSWrapper and used by C++/CLI that will be disposed in C++/CLI.")]
        private void CheckinCallback(object args)
        {
            try
            {
                // The argument is the tuple built by CheckInFileAsync; if the cast fails nothing
                // runs and no result is sent, but the finally block still releases the waiting
                // caller.
                var castedArgs = args as Tuple<AccessInformation, IChxBKECHGHISTSVRAccessCallback>;
                if (castedArgs != null)
                {
                    var accessInfo = castedArgs.Item1;
                    var callback = castedArgs.Item2;
                    using (var logHandle = new ChxBKECHGHistLog())
                    {
                        // A nonzero SetData result skips CheckInFile and is itself sent to the
                        // client as the check-in result.
                        var result = logHandle.SetData(accessInfo.OperationId, accessInfo.ProgramId, accessInfo.ProgramName, accessInfo.OperationTarget);
                        if (result == 0)
                        {
                            if (accessInfo.FilePath.Length == 1)
                            {
                                result = CSWrapper.ChxBKECHGHISTSVRAccess.CheckInFile(
                                    accessInfo.FunctionType,
                                    accessInfo.ProjectName,
                                    accessInfo.StationName,
                                    accessInfo.MessageFlag,
                                    accessInfo.FilePath[0],
                                    logHandle
                                );
                            }
                            else
                            {
                                result = CSWrapper.ChxBKECHGHISTSVRAccess.CheckInFile(
                                    accessInfo.FunctionType,
                                    accessInfo.ProjectName,
                                    accessInfo.StationName,
                                    accessInfo.MessageFlag,
                                    accessInfo.FilePath,
                                    logHandle
                                );
                            }
                        }
                        try
                        {
                            // The result code is returned through the client's callback contract
                            // before the waiting request thread is released.
                            callback.CheckInCompleted(result);
                        }
                        catch (CommunicationObjectAbortedException ex)
                        {
                            // Aborted or faulted callback channels are logged here and rethrown,
                            // so the outer catch stores them and CheckInFileAsync logs them again,
                            // disconnects and rethrows them.
                            LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
                            throw;
                        }
                        catch (CommunicationObjectFaultedException ex)
                        {
                            LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the wrapper, SetData or the callback, is stored rather than
                // left unhandled, since an unhandled exception on a thread-pool thread would end
                // the process; CheckInFileAsync rethrows it on the request thread.
                _checkInException = ex;
            }
            finally
            {
                // Set runs in every outcome, so the WaitOne in CheckInFileAsync cannot wait
                // forever.
                _exceptionEvent.Set();
            }
        }
    }
}
