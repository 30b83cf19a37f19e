/*
 * Wraps a UGS project session. Open creates the underlying ProjectAccessor on first use and
 * returns a session key, ReadLines copies each line of that session into a ChxLine, and Close ends
 * the session. ReadLines and Close do nothing until Open has run at least once in this instance,
 * because only Open creates the accessor. All three methods catch every exception and log it at
 * Error level instead of throwing. Callers therefore see failure only as an empty key, a null list
 * or nothing at all.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using CU = Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataAccessors;
using Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.Logging;
using Welbetor.IA.iPCS.ChronusENG.Client.WrapperServiceInterface.UGS.ENG.ResourceAccess;

namespace Welbetor.IA.iPCS.ChronusENG.Client.CSWrapperProxy.UGS.ENG.ResourceAccess
{
    /// <summary>
    /// Provide java proxy the accessor for opening, reading and closing a project.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ChxProjectAccessor : IChxProjectAccessor
    {
        /// <summary>
        /// Shared by all three methods, and null until the first Open call.
        /// </summary>
        private CU.ProjectAccessor projectAccessor;

        /// <summary>
        /// Open project
        /// </summary>
        /// <param name="ussProjectTopPath">Path of project</param>
        /// <param name="isReadOnly">indicates this is readonly session</param>
        /// <returns>SessionKey is return normally</returns>
        public string Open(string ussProjectTopPath, bool isReadOnly)
        {
            // Starts empty, so a failed open that never sets the key returns an empty string.
            var sessionKey = string.Empty;

            try
            {
                if (this.projectAccessor == null)
                {
                    this.projectAccessor = new CU.ProjectAccessor();
                }

                this.projectAccessor.Open(ussProjectTopPath, isReadOnly, out sessionKey);
            }
            catch (Exception ex)
            {
                // Includes the project path so the log shows which database failed to open.
                LoggingManager.Instance.LogMessage(
                    string.Format(
                    CultureInfo.InvariantCulture,
                    "Error when opening UGS database ({0})",
                    ussProjectTopPath), MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
            }

            return sessionKey;
        }

        /// <summary>
        /// Read all lines from ustprj file
        /// </summary>
        /// <param name="sessionKey">Session key pass by java</param>
        /// <returns>List of lines</returns>
        public List<ChxLine> ReadLines(string sessionKey)
        {
            List<ChxLine> lineList = null;

            try
            {
                // Without a prior Open the list stays null, which is the same result as a failure.
                if (this.projectAccessor != null)
                {
                    var lines = this.projectAccessor.ReadLines(sessionKey);

                    lineList = new List<ChxLine>();
                    // Each line's ID, type, both TCP addresses and both serial devices are copied,
                    // and only these six values go into the ChxLine.
                    foreach (var line in lines)
                    {
                        var newLine = new ChxLine();
                        newLine.ID = line.ID;
                        newLine.LineType = line.LineType;
                        newLine.Line1TCPAddress = line.Line1TCPAddress;
                        newLine.Line2TCPAddress = line.Line2TCPAddress;
                        newLine.Line1SerialDevice = line.Line1SerialDevice;
                        newLine.Line2SerialDevice = line.Line2SerialDevice;

                        lineList.Add(newLine);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.Instance.LogMessage("Error when reading lines from UGS db.", MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
            }

            return lineList;
        }

        /// <summary>
        /// Close Project
        /// </summary>
        /// <param name="sessionKey">Session key pass by java</param>
        public void Close(string sessionKey)
        {
            try
            {
                if (this.projectAccessor != null)
                {
                    // Close takes a project model as well as the key. A new USSProject is built on
                    // each call, with only its name set to a fixed value.
                    var uss = new Welbetor.IA.iPCS.CENTUMVP.UGS.ENG.ResourceAccess.DataModel.USSProject();
                    uss.Name = "ADSuite CIM";
                    this.projectAccessor.Close(uss, sessionKey);
                }
            }
            catch (Exception ex)
            {
                // Errors on close are logged and swallowed, so the caller gets no signal that
                // closing failed.
                LoggingManager.Instance.LogMessage("Error when closing UGS project.", MessageLevel.Error);
                LoggingManager.Instance.LogMessage(ex.ToString(), MessageLevel.Error);
            }
        }
    }
}
